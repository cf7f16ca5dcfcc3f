/*
 * Settings form that keeps the API session and a settings group, and builds a fixed map from the
 * keys 1 to 4 onto the values 20, 13, 11 and 8, which fall as the key rises. Its disposal frees
 * the designer container, then passes any error to WithData and rethrows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuaroNor.Dto;
using DevExpress.XtraEditors;
using QuaroNor.Console;

namespace FileTransfer
{
    public partial class SettingsForm : BaseForm2
    {
        private readonly ApiSession session;
        private QuaroNor.Dto.SettingsGroupDto settingsGroup;
        private Dictionary<int, int> levelMap;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.TrackBarControl trackBarLevel;
        private DevExpress.XtraEditors.GroupControl groupControlLevel;
        private DevExpress.XtraEditors.CheckEdit checkEditEnabled;
        public SettingsForm(ApiSession session)
        {
            this.InitializeComponent();
            this.session = session;
            // Dictionary.Add throws on a repeated key, so each of the four keys must be added
            // once; any key outside 1 to 4 is absent from the map.
            this.levelMap = new Dictionary<int, int>();
            this.levelMap.Add(1, 20);
            this.levelMap.Add(2, 13);
            this.levelMap.Add(3, 11);
            this.levelMap.Add(4, 8);
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                ex.WithData(this, disposing);
                throw;
            }
        }
    }
}
