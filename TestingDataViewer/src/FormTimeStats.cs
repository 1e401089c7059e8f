using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TestingDataViewer
{
    public partial class FormTimeStats : Form
    {
        private Stats ST;

        public FormTimeStats(Stats stats)
        {
            InitializeComponent();
            ST = stats;
            // timeRes is a lazy query; a grid binds only to a list.
            dataGridViewTime.DataSource = ((IEnumerable<object>)ST.timeRes).ToList();
        }
    }
}
