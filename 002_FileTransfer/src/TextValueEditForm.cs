/*
 * Dialog that shows a title, a description and an editable text value taken from
 * FormTextValueEditParams, passing the permission kind on to its base form. The description is
 * completed with a fixed answer hint unless it already ends with that hint.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using QuaroNor.Console.Forms.Params;

namespace FileTransfer
{
    public partial class TextValueEditForm : BaseForm2
    {
        private readonly IWindowService _windowService;
        private readonly FormTextValueEditParams _textValueEditParams;
        private IContainer components;
        private SimpleButton buttonOk;
        private SimpleButton buttonCancel;
        private LabelControl labelExt1;
        private TextEdit textBoxExtI1;

        public TextValueEditForm(IWindowService windowService, PermissionKind permissionKind, FormTextValueEditParams textValueEditParams)
            : base(permissionKind)
        {
            _windowService = windowService;
            _textValueEditParams = textValueEditParams;
            InitializeComponent();
            Text = _textValueEditParams.GetTitle();
            textBoxExtI1.Text = _textValueEditParams.GetContent();
            labelExt1.Text = _textValueEditParams.GetDescription();
            // The hint is appended only when missing: a description "Name" gets the hint added
            // after it, while one that already ends with the hint is left as it is, so reopening
            // with such a text does not add it twice.
            if (!labelExt1.Text.EndsWith(ApplicationConstants.TextValueEditFormAnswerDefaultDescription))
            {
                labelExt1.Text = labelExt1.Text + ApplicationConstants.TextValueEditFormAnswerDefaultDescription;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
