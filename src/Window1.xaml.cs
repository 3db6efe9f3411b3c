using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Xml;
using Microsoft.Windows.Controls;

namespace CRUDXmlDbWPF
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
            btnAtualizar.IsEnabled = false;
            btnDeletar.IsEnabled = false;
            // Both year combos share one list, so a stored Matricula outside these values cannot
            // be selected in the update combo.
            listaAnos = new List<string> { "2005", "2006", "2007", "2008", "2009", "2010", "2011" };
            cmbMatricula.ItemsSource = listaAnos;
            cmbMatriculaAtualiza.ItemsSource = listaAnos;
            carregaDados();
        }

        /// <summary>
        /// Replaced by a new list on every successful load.
        /// </summary>
        private List<Alunos> listaAlunos; //objeto
        private List<String> listaAnos;
        private ObservableCollection<Alunos> selectedList = new ObservableCollection<Alunos>();
        private String caminhoArquivoXML = @"c:\dados\Matricula.xml";
        /// <summary>
        /// The last selected student. It serves as the match key for both update and delete.
        /// </summary>
        private Alunos alunosDel;

        private void carregaDados()
        {
            try
            {
                // Reads the whole file on every refresh. A missing file, bad XML or an Aluno
                // lacking any of the four child elements throws, and the catch below keeps the
                // previous lists on screen.
                XDocument doc = XDocument.Load(caminhoArquivoXML);

            // Sorting uses the string value of Nome with the current culture's ordering.
            listaAlunos = (from aluno in doc.Descendants("Aluno")
                                   orderby (aluno.Element("Nome").Value) ascending //ordem alfabética do aluno
                                   select new Alunos
                                   {
                                       //extração dos dados do xml
                                       Nome = aluno.Element("Nome").Value,
                                       Curso = aluno.Element("Curso").Value,
                                       Email = aluno.Element("Email").Value,
                                       Matricula = aluno.Element("Matricula").Value
                                   }).ToList();

            // carregamento dos dados na ListBox e no DataGrid
            this.lbAlunos.ItemsSource = listaAlunos;
            // Both controls share the same List instance. Reassigning ItemsSource on every reload
            // is what refreshes them, because List does not raise change notifications.
            this.ViewDataGrid.ItemsSource = listaAlunos;
            }
            catch
            {
                MessageBox.Show("Erro ao acessar dados");
            }
        }

        // Botão para Inserir dados no XML
        private void btnIncluir_Click(object sender, RoutedEventArgs e)
        {
            String Nome = txtNome.Text.Trim();
            String Matricula;

            // tratamento de erro caso nada seja escolhido no combobox	
            if (cmbMatricula.SelectedIndex != -1)
            {
                Matricula = cmbMatricula.SelectedValue.ToString();
            }
            else
            {
                // With no year chosen, an insert defaults to 2010. The check below for an empty
                // value never fires, since every listaAnos entry is non-empty.
                Matricula = "2010";
            }

            String Curso = txtCurso.Text.Trim();
            String Email = txtEmail.Text.Trim();
            Boolean isUpdate = false;

            // tratamento para caso algum campo seja deixado em branco
            if (Nome.Equals(String.Empty)) Nome = "não informado";
            if (Matricula.Equals(String.Empty)) Matricula = "2011";
            if (Curso.Equals(String.Empty)) Curso = "indefinido";
            if (Email.Equals(String.Empty)) Email = "não informado";

            Alunos alunos = new Alunos { Nome = Nome, Curso = Curso, Email = Email, Matricula = Matricula };
            WriteToXmlFile(alunos, isUpdate); // envio dos dados

            // limpando os campos
            txtNome.Text = String.Empty;
            txtCurso.Text = String.Empty;
            txtEmail.Text  = String.Empty;
            cmbMatricula.SelectedIndex = -1;

            // atualizando os dados
            carregaDados();
        }

        // Botão para Atualizar os dados do aluno
        private void btnAtualizar_Click(object sender, RoutedEventArgs e)
        {
            if (lbAlunos.SelectedIndex != -1)
            {
                String Nome = txtNomeAtualiza.Text;
                String Curso = txtCursoAtualiza.Text;
                String Email = txtEmailAtualiza.Text;
                // SelectedValue is null when the stored year is not in listaAnos; that gives an
                // empty string, and the fallback below sets 2009.
                String Matricula = Convert.ToString(cmbMatriculaAtualiza.SelectedValue);
                Boolean isUpdate = true;

                // tratamento para caso algum campo seja deixado em branco
                if (Nome.Equals(String.Empty)) Nome = "não informado";
                if (Matricula.Equals(String.Empty)) Matricula = "2009";
                if (Curso.Equals(String.Empty)) Curso = "indefinido";
                if (Email.Equals(String.Empty)) Email = "não informado";

                Alunos alunos = new Alunos { Nome = Nome, Curso = Curso, Email = Email, Matricula = Matricula };
                WriteToXmlFile(alunos, isUpdate); // envio dos dados

                // atualizando os dados
                lbAlunos.SelectedIndex = -1;
                btnAtualizar.IsEnabled = false;
                btnDeletar.IsEnabled = false;
                carregaDados();
            }
        }

        // Inserir os dados no Arquivo xml
        private void WriteToXmlFile(Alunos alunos, Boolean isUpdate)
        {
            if (isUpdate == false)
            {
                // cria a pasta e o arquivo xml vazio caso ainda não existam
                if (!File.Exists(caminhoArquivoXML))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(caminhoArquivoXML));
                    File.WriteAllText(caminhoArquivoXML, "<Alunos />");
                }

                // abre o arquivo xml
                FileStream fin = new FileStream(caminhoArquivoXML, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xDoc.XmlResolver = null;
                xDoc.Load(fin);
                fin.Close();

                // define qual será o pai , no caso, TAG Aluno
                XmlElement element = xDoc.CreateElement("Aluno");

                // cada item aqui representa um elemento dentro da TAG Aluno
                XmlElement ent1 = xDoc.CreateElement("Nome");
                ent1.InnerText = alunos.Nome;
                element.AppendChild(ent1);

                XmlElement ent2 = xDoc.CreateElement("Curso");
                ent2.InnerText = alunos.Curso;
                element.AppendChild(ent2);

                XmlElement ent3 = xDoc.CreateElement("Email");
                ent3.InnerText = alunos.Email;
                element.AppendChild(ent3);

                XmlElement ent4 = xDoc.CreateElement("Matricula");
                ent4.InnerText = alunos.Matricula;
                element.AppendChild(ent4);

                // pega o objeto xml principal
                xDoc.DocumentElement.InsertAfter(element, xDoc.DocumentElement.LastChild);

                // Abre o arquivo e salva os dados
                FileStream fileWrite = new FileStream(caminhoArquivoXML, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
                xDoc.Save(fileWrite);
                fileWrite.Close();
            }
            else
            {
                XDocument doc = XDocument.Load(caminhoArquivoXML);

                foreach (XElement aluno in doc.Descendants("Aluno"))
                    if (aluno.Element("Nome").Value == alunosDel.Nome && aluno.Element("Curso").Value == alunosDel.Curso
                        && aluno.Element("Email").Value == alunosDel.Email && aluno.Element("Matricula").Value == alunosDel.Matricula)
                    {
                        aluno.Element("Nome").SetValue(alunos.Nome);
                        aluno.Element("Curso").SetValue(alunos.Curso);
                        aluno.Element("Email").SetValue(alunos.Email);
                        aluno.Element("Matricula").SetValue(alunos.Matricula);
                        doc.Save(caminhoArquivoXML);
                        break;
                    }
             }
        }

        // Botão para deletar o aluno
        private void btnDeletar_Click(object sender, RoutedEventArgs e)
        {
            // verifica se a variável não está nula
            if (alunosDel != null)
            {
                // Confirmação da exclusão ! Caixa de Diálogo 
                if (MessageBox.Show("Deseja excluir este aluno ?","Confirmar Exclusão",MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    
                    XDocument doc = XDocument.Load(caminhoArquivoXML);

                    foreach (XElement ent in doc.Descendants("Aluno"))
                        if (ent.Element("Nome").Value == alunosDel.Nome && ent.Element("Curso").Value == alunosDel.Curso
                            && ent.Element("Email").Value == alunosDel.Email && ent.Element("Matricula").Value == alunosDel.Matricula)
                        {
                            ent.Element("Nome").Parent.Remove();
                            doc.Save(caminhoArquivoXML);
                            break;
                        }

                    // Atualiza os dados	
                    carregaDados();
                    // carregaDados rebinds the ListBox, which can fire SelectionChanged and set
                    // alunosDel again, so it is cleared after the reload.
                    alunosDel = null;
                    lbAlunos.SelectedIndex = -1;
                    btnDeletar.IsEnabled = false;
                }
                else
                {
                    //cancela a exclusão
                    alunosDel = null;
                    lbAlunos.SelectedIndex = -1;
                    btnDeletar.IsEnabled = false;
                }
            }
        }

        private void lbAlunos_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Limpa a lista a cada alteração na listbox
            selectedList.Clear(); 

            // verifica se a lista não esta vazia
            if (lbAlunos.SelectedItem is Alunos)
            {
                selectedList.Add((Alunos)lbAlunos.SelectedItem); // envio dos dados para a lista
                alunosDel = (Alunos)lbAlunos.SelectedItem; // envia os dados para a variável
            }

            // extração dos objetos da lista e carrega os respectivos campos responsáveis pela edição dos dados
            foreach (Alunos alunos in selectedList)
            {
                txtNomeAtualiza.Text = alunos.Nome;
                txtCursoAtualiza.Text = alunos.Curso;
                txtEmailAtualiza.Text = alunos.Email;
                cmbMatriculaAtualiza.SelectedValue = alunos.Matricula; 
            }
            // Os botões só ficam habilitados enquanto há um aluno selecionado
            btnAtualizar.IsEnabled = lbAlunos.SelectedItem is Alunos;
            btnDeletar.IsEnabled = lbAlunos.SelectedItem is Alunos;
        }
    }
}
