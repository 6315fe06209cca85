using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace TrackingANPR.UC
{
    /// <summary>The scrolling list of results, newest at the top, with search highlighting.</summary>
    public class WpfResultList : UserControl
    {
        private ScrollViewer scrollViewer;
        private StackPanel panelItems;

        public WpfResultList()
        {
            InitializeComponent();
        }

        public void AddItem(UCresultWPF item)
        {
            panelItems.Children.Insert(0, item);
        }

        static string Normalize(string plate)
        {
            return new string((plate ?? "").Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        }

        /// <summary>Highlights the items whose plate holds the text and brings the first into view.</summary>
        public void SearchItem(string text)
        {
            ClearHighlight();
            string search = Normalize(text);
            if (search == "")
                return;
            UCresultWPF first = null;
            foreach (UCresultWPF item in panelItems.Children.OfType<UCresultWPF>())
            {
                if (Normalize(item.text).Contains(search))
                {
                    item.Background = Brushes.Yellow;
                    if (first == null)
                        first = item;
                }
            }
            if (first != null)
                first.BringIntoView();
        }

        public void ClearHighlight()
        {
            foreach (UCresultWPF item in panelItems.Children.OfType<UCresultWPF>())
                item.Background = Brushes.Transparent;
        }

        private void InitializeComponent()
        {
            // 
            // panelItems
            // 
            this.panelItems = new StackPanel();
            // 
            // scrollViewer
            // 
            this.scrollViewer = new ScrollViewer();
            this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.scrollViewer.Content = this.panelItems;
            // 
            // WpfResultList
            // 
            this.Background = Brushes.White;
            this.Content = this.scrollViewer;
        }
    }
}
