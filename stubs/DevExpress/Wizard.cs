// Stand-in for DevExpress XtraWizard: one page at a time under a header, Back/Next/Finish/Cancel by the page's Allow*.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public BaseWizardPage PrevPage { get; private set; }

        public BaseWizardPage Page { get; private set; }
    }

    public class BaseWizardPage : Panel
    {
        private bool allowBack = true;
        private bool allowNext = true;
        private bool allowCancel = true;
        private string descriptionText;

        internal WizardControl Wizard { get; set; }

        public bool AllowBack { get { return allowBack; } set { allowBack = value; OnChanged(); } }

        public bool AllowNext { get { return allowNext; } set { allowNext = value; OnChanged(); } }

        public bool AllowCancel { get { return allowCancel; } set { allowCancel = value; OnChanged(); } }

        public string DescriptionText { get { return descriptionText; } set { descriptionText = value; OnChanged(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnChanged();
        }

        protected void OnChanged()
        {
            if (Wizard != null)
                Wizard.UpdateButtons();
        }
    }

    public class WelcomeWizardPage : BaseWizardPage { }

    public class WizardPage : BaseWizardPage { }

    // Shows FinishText in a read-only box filling the page.
    public class CompletionWizardPage : BaseWizardPage
    {
        private readonly TextBox finishBox = new TextBox
        {
            Dock = DockStyle.Fill,
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Vertical,
            BorderStyle = BorderStyle.None
        };

        private bool allowFinish = true;
        private string finishText;

        public CompletionWizardPage()
        {
            Controls.Add(finishBox);
        }

        public bool AllowFinish { get { return allowFinish; } set { allowFinish = value; OnChanged(); } }

        public string FinishText
        {
            get { return finishText; }
            set
            {
                finishText = value;
                finishBox.Text = (value ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            }
        }
    }

    // A page added twice (through Controls and Pages, as designers do) is kept once.
    public class WizardPageCollection : ItemCollection<BaseWizardPage>
    {
        internal WizardPageCollection(Action<BaseWizardPage> added) : base(added) { }

        protected override void InsertItem(int index, BaseWizardPage item)
        {
            if (!Contains(item))
                base.InsertItem(index, item);
        }
    }

    // Finish closes the form with DialogResult.OK, Cancel with DialogResult.Cancel.
    public class WizardControl : Control, ISupportInitialize
    {
        private readonly Panel body = new Panel { Dock = DockStyle.Fill };
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label description = new Label { Dock = DockStyle.Top, Height = 32 };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button backButton = new Button { Text = "< Back" };
        private readonly Button nextButton = new Button { Text = "Next >" };
        private readonly Button finishButton = new Button { Text = "Finish" };
        private readonly Button cancelButton = new Button { Text = "Cancel" };
        private int selectedIndex = -1;

        public WizardControl()
        {
            Dock = DockStyle.Fill;
            Pages = new WizardPageCollection(PageAdded);
            buttons.Controls.AddRange(new Control[] { cancelButton, finishButton, nextButton, backButton });
            Controls.Add(body);
            Controls.Add(description);
            Controls.Add(title);
            Controls.Add(buttons);
            backButton.Click += (sender, e) => SelectedPageIndex = selectedIndex - 1;
            nextButton.Click += (sender, e) => SelectedPageIndex = selectedIndex + 1;
            finishButton.Click += (sender, e) => CloseForm(DialogResult.OK);
            cancelButton.Click += (sender, e) => CloseForm(DialogResult.Cancel);
        }

        public WizardPageCollection Pages { get; private set; }

        public BaseWizardPage SelectedPage
        {
            get { return selectedIndex >= 0 ? Pages[selectedIndex] : null; }
            set { SelectedPageIndex = Pages.IndexOf(value); }
        }

        public int SelectedPageIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < 0 || value >= Pages.Count || value == selectedIndex)
                    return;
                BaseWizardPage previous = SelectedPage;
                selectedIndex = value;
                foreach (BaseWizardPage page in Pages)
                    page.Visible = page == Pages[value];
                UpdateButtons();
                if (previous != null)
                    SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(previous, Pages[value]));
            }
        }

        public event WizardPageChangedEventHandler SelectedPageChanged;

        private void PageAdded(BaseWizardPage page)
        {
            page.Wizard = this;
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            body.Controls.Add(page);
            if (selectedIndex < 0)
                SelectedPageIndex = 0;
            UpdateButtons();
        }

        // Pages added through Controls join Pages and the page area.
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            BaseWizardPage page = e.Control as BaseWizardPage;
            if (page == null)
                return;
            if (Pages.Contains(page))
                body.Controls.Add(page);
            else
                Pages.Add(page);
        }

        internal void UpdateButtons()
        {
            BaseWizardPage page = SelectedPage;
            if (page == null)
                return;
            CompletionWizardPage completion = page as CompletionWizardPage;
            bool last = selectedIndex == Pages.Count - 1;
            title.Text = page.Text;
            description.Text = page.DescriptionText;
            backButton.Enabled = page.AllowBack && selectedIndex > 0;
            nextButton.Visible = !last && completion == null;
            nextButton.Enabled = page.AllowNext;
            finishButton.Visible = last || completion != null;
            finishButton.Enabled = completion == null || completion.AllowFinish;
            cancelButton.Enabled = page.AllowCancel;
        }

        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form == null)
                return;
            form.DialogResult = result;
            form.Close();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
