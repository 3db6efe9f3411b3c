// Stand-in for the WPF Toolkit, whose NuGet package is not served here: it maps the toolkit's
// XAML namespace and hands its DataGrid on to the framework's own DataGrid, which does the work.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGrid : System.Windows.Controls.DataGrid
    {
    }
}
