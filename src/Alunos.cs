/*
 * Holds one record of four text values, each exposed through a property that reads and writes its
 * own private field directly.
 */
namespace CRUDXmlDbWPF
{
    //Classe com atributos de alunos
    class Alunos
    {
        private string nome;
        private string curso;
        private string email;
        private string matricula;
        /// <summary>
        /// The setters run no checks, so null, empty or repeated values are stored exactly as
        /// given.
        /// </summary>
        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public string Curso
        {
            get { return curso; }
            set { curso = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string Matricula
        {
            get { return matricula; }
            set { matricula = value; }
        }
    }
}
