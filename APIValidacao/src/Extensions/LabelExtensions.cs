/*
 * Extension methods that set a Windows Forms label's text, visibility or location in one call,
 * assigning the property directly with no thread marshalling or validation.
 */
using System.Drawing;
using System.Windows.Forms;

namespace APIValidacao.Extensions
{
    public static class LabelExtensions
    {
        public static void AlterarValorLabel(this Label label, string message)
        {
            label.Text = message;
        }

        public static void AlterarVisibilidadeLabel(this Label label, bool visible)
        {
            label.Visible = visible;
        }

        public static void AlterarLocationLabel(this Label label, Point location)
        {
            label.Location = location;
        }
    }    
}
