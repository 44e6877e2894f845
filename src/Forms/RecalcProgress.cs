/*
 * Wait dialog showing a "Recalculating" label and a progress bar, with no close or minimise
 * buttons.
 */
using System.Windows.Forms;
using lanleRa;

namespace lanleRa.Forms
{
    public partial class RecalcProgress : Form
    {

        public RecalcProgress()
        {
            // Creates and lays out the label and the progress bar.
            InitializeComponent();
        }
    }
}
