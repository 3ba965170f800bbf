/*
 * Upgrade-finished panel; its version label and description box are public.
 */
using System.Windows.Forms;

namespace LORLAFEN.update.Controls
{
    public partial class UclUpdateFinish : UserControl
    {
        public UclUpdateFinish()
        {
            InitializeComponent();
        }
    }
}
