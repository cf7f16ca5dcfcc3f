using System.Collections.Generic;
using FileTransfer;

namespace QuaroNor.Console.Forms.Params
{
    // The arguments the dialogs are opened with.

    public class FormDomainUsersImportParams
    {
        public FormDomainUsersImportParams(string roleId)
        {
            RoleId = roleId;
        }

        public string RoleId { get; private set; }

        /// <summary>
        /// One domain account offered for import.
        /// </summary>
        public class DomainUserInfo
        {
            public string Login { get; set; }
            public string Name { get; set; }
        }
    }

    public class FormFileOverrideConfirmParams
    {
        /// <summary>
        /// Both values are fixed at construction; the private setters keep the dialog from changing
        /// them.
        /// </summary>
        public FormFileOverrideConfirmParams(string path, bool isNewItem)
        {
            Path = path;
            IsNewItem = isNewItem;
        }

        public string Path { get; private set; }
        public bool IsNewItem { get; private set; }
    }

    public class FormFileTransferParams
    {
        public FormFileTransferParams(bool isIncremental)
        {
            IsIncremental = isIncremental;
        }

        public bool IsIncremental { get; private set; }
    }

    public class FormLogonWindowsParams
    {
    }

    public class FormMessageToSendParams
    {
    }

    public class FormScreenshotZoomParams
    {
        private readonly int zoomTime;

        /// <summary>
        /// Fixed at construction and readable only through GetZoomTime.
        /// </summary>
        public FormScreenshotZoomParams(int zoomTime)
        {
            this.zoomTime = zoomTime;
        }

        public int GetZoomTime()
        {
            return zoomTime;
        }
    }

    public class FormStationGroupSelectorParams
    {
    }

    public class FormStationSelectorParams
    {
        public FormStationSelectorParams()
        {
            SelectedStations = new List<StationItem>();
        }

        /// <summary>
        /// Created here so callers never see null; the private setter keeps this instance, so
        /// callers fill the list rather than replace it.
        /// </summary>
        public List<StationItem> SelectedStations { get; private set; }
    }

    public class FormTextValueEditParams
    {
        private readonly string title;
        private readonly string description;
        private readonly string content;

        /// <summary>
        /// All three values are fixed once constructed and read only through the getters.
        /// </summary>
        public FormTextValueEditParams(string title, string description, string content)
        {
            this.title = title;
            this.description = description;
            this.content = content;
        }

        public string GetTitle()
        {
            return title;
        }

        public string GetDescription()
        {
            return description;
        }

        public string GetContent()
        {
            return content;
        }
    }

    /// <summary>
    /// The user being edited: login and description are bound to the form's editors, Level is
    /// the id of the user's role.
    /// </summary>
    public class FormUserParams
    {
        /// <summary>
        /// Level can be given only here; Login and RoleDescription stay writable so the bound
        /// editors can write edited values back.
        /// </summary>
        public FormUserParams(string login, string roleDescription, string level)
        {
            Login = login;
            RoleDescription = roleDescription;
            Level = level;
        }

        public string Login { get; set; }
        public string RoleDescription { get; set; }
        public string Level { get; private set; }
    }
}
