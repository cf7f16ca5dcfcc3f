using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using QuaroNor.Console.Forms.Params;
using QuaroNor.Dto;

namespace FileTransfer
{
	public partial class RoleSelectionForm : BaseForm2
	{
		#region Private variables

		private readonly IWindowService _service;

		/// <summary>
		///     Parametry wejściowe formatki
		/// </summary>
		private readonly FormUserParams _formUserParams;

		private List<RoleDto> _allRoles;

		/// <summary>
		///     Typ aktualnej roli redagowanego użytkownika
		/// </summary>
		private QuaroNor.Dto.RoleType _roleType;

		#endregion

		#region Controls

		private System.ComponentModel.IContainer components;
		private SimpleButton btnSave;
		private SimpleButton btnCancel;
		private LabelControl lblLogin;
		private TextEdit dteLoginFrom3;
		private LabelControl lblAccessLevelRegistration;
		private TextEdit txtRoleDesc;
		private LabelControl lblAccessLevelModification;
		private TreeListLookUpEdit treeListLookUpRoleType;
		private TreeList treeListLookUpRoleTypeTreeList;
		private TreeListColumn treeListColumnName;
		private LabelControl lblRole;

		#endregion

		/// <summary>
		///     Konstruktor definiujący poszczególne parametry formatki służącej do
		///     redagowania danych o użytkowniku
		/// </summary>
		/// <param name="parameterFormType">
		///     Typ parametru formatki wejściowej.
		/// </param>
		/// <param name="service"></param>
		/// <param name="session"></param>
		/// <param name="formUserParams">
		///     Parametry wejściowe formatki
		/// </param>
		public RoleSelectionForm(PermissionKind parameterFormType, IWindowService service, ApiSession session, FormUserParams formUserParams)
			: base(parameterFormType)
		{
			// Both fields are set before InitializeComponent so the bindings below can read
			// _formUserParams.
			_service = service;
			_formUserParams = formUserParams;

			// Every control is null until this runs, so all control access must come after it.
			InitializeComponent();

			// Only an Edit form shows this label and only an Add form shows the
			// description box. Any other kind hides both.
			lblAccessLevelModification.Visible = parameterFormType == PermissionKind.Edit;

			txtRoleDesc.Visible = parameterFormType == PermissionKind.Add;

			// Bindowanie parametru wejściowego, tzn. wybranego użytkownika
			txtRoleDesc.DataBindings.Add(AttributeNames.EditorText, _formUserParams,
																													AttributeNames.RoleDescription);

			// Edits in the login box flow back into _formUserParams through this binding.
			dteLoginFrom3.DataBindings.Add(AttributeNames.EditorText, _formUserParams,
																														AttributeNames.Login);

			// Null when no session role has the Id in Level. Then _roleType keeps its default and
			// the lookup gets no data source.
			var level = session.RoleUsers.Where(x => x.Id == _formUserParams.Level)
					.FirstOrDefault();
			if (level != default(RoleDto))
			{
				_roleType = level.Type;

				// Filtrowanie głównych roli użytkownika np. wyświetlenie tylko GK w przypadku
				// rejestracji klienta (Placówek Opiekuńczych).
				_allRoles = session.RoleUsers.Where(x => x.Type == _roleType)
						.ToList();
				// Binding do controla z dostępnymi wartościami roli
				treeListLookUpRoleTypeTreeList.DataSource = this._allRoles;
				// The current role always passes the type filter, so it is in the list the node is
				// searched in.
				TreeListNode node = treeListLookUpRoleTypeTreeList.FindNodeByKeyID(level.Id);
				treeListLookUpRoleType.EditValue = treeListLookUpRoleTypeTreeList.GetDataRecordByNode(node);
			}

			// True when no role matched Level, and also when the matched role has the default
			// type.
			if (_roleType == default(QuaroNor.Dto.RoleType))
			{
				lblAccessLevelRegistration.Text = ResourceLookup.GetString(33189);
				lblAccessLevelModification.Text = ResourceLookup.GetString(33202);
			}
		}

		#region Dispose

		/// <summary>
		///     Resource zasobów - wywoływane przy usuwaniu controlki
		/// </summary>
		/// <param name="disposing">
		///     Określa czy metoda jest wywoływana przez GC czy ręcznie
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != default(System.ComponentModel.IContainer))
				{
					this.components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
