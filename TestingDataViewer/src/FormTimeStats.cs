using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TestingDataViewer
{
    public partial class FormTimeStats : Form
    {
        private Stats stats;

        public FormTimeStats(Stats stats)
        {
            InitializeComponent();
            this.stats = stats;
            // timeRes is a lazy query; a grid binds only to a list.
            dataGridViewTime.DataSource = ((IEnumerable<object>)stats.timeRes).ToList();
        }
    }
}
