/*
 * Grid is a server control that writes an empty HTML table carrying its id, border, padding,
 * spacing and class, and hands its full configuration to a client script component through the
 * ScriptManager. Each setting lives in ViewState, and its getter returns a default when the
 * setting is unset. A setting left at its default or sentinel value (-1, empty text, false,
 * Ascending or the default link text) is left out of both the HTML and the script descriptor.
 * Columns are kept in their own view state slot, beside the control's bag. OnPreRender must
 * register the control with the ScriptManager before Render registers its descriptors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;

[assembly: WebResource("Ajax.Controls.Grid.Grid.js", "text/javascript")]

namespace Ajax.Controls
{
    [
    AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal),
    AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),
    Designer(typeof(GridDesigner)),
    ToolboxData("<{0}:Grid runat=\"server\"></{0}:Grid>"),
    ParseChildren(true),
    PersistChildren(false)
    ]
    public class Grid : Control, IScriptControl
    {
        /// <summary>
        /// These defaults serve both as the designer DefaultValue attributes and as the comparison
        /// in GetScriptDescriptors, so the default link text is never sent to the client.
        /// </summary>
        private const string DefaultSelectLinkText = "Select";
        private const string DefaultDeleteLinkText = "Delete";

        /// <summary>
        /// Stays null until Columns is first read, so a grid that never touches its columns saves
        /// null in that view state slot.
        /// </summary>
        private GridColumnCollection _columns;

        #region Members

        /// <summary>
        /// An unset value reads as empty, and empty text means no class attribute and no cssClass
        /// descriptor property.
        /// </summary>
        [DefaultValue("")]
        [Category("Appearance")]
        public string CssClass
        {
            get
            {
                object value = ViewState["cssClass"];
                return value == null ? string.Empty : (string)value;
            }
            set { ViewState["cssClass"] = value; }
        }

        [DefaultValue("")]
        [Category("Appearance")]
        public string HeaderCssClass
        {
            get
            {
                object value = ViewState["headerCssClass"];
                return value == null ? string.Empty : (string)value;
            }
            set { ViewState["headerCssClass"] = value; }
        }

        [DefaultValue("")]
        [Category("Appearance")]
        public string RowCssClass
        {
            get
            {
                object value = ViewState["rowCssClass"];
                return value == null ? string.Empty : (string)value;
            }
            set { ViewState["rowCssClass"] = value; }
        }

        [DefaultValue("")]
        [Category("Appearance")]
        public string AlternatingRowCssClass
        {
            get
            {
                object value = ViewState["alternatingRowCssClass"];
                return value == null ? string.Empty : (string)value;
            }
            set { ViewState["alternatingRowCssClass"] = value; }
        }

        /// <summary>
        /// -1 means unset. Render writes the attribute only when the value is greater than -1, so 0
        /// becomes border="0". The descriptor includes the value whenever it is not -1, so -2 is
        /// skipped in the HTML but still sent.
        /// </summary>
        [DefaultValue(-1)]
        [Category("Appearance")]
        public int Border
        {
            get
            {
                object value = ViewState["border"];
                return value == null ? -1 : (int)value;
            }
            set { ViewState["border"] = value; }
        }

        [DefaultValue(-1)]
        [Category("Appearance")]
        public int CellPadding
        {
            get
            {
                object value = ViewState["cellPadding"];
                return value == null ? -1 : (int)value;
            }
            set { ViewState["cellPadding"] = value; }
        }

        [DefaultValue(-1)]
        [Category("Appearance")]
        public int CellSpacing
        {
            get
            {
                object value = ViewState["cellSpacing"];
                return value == null ? -1 : (int)value;
            }
            set { ViewState["cellSpacing"] = value; }
        }

        /// <summary>
        /// False is the default, so the link flag reaches the descriptor only when it is true.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool ShowSelectLink
        {
            get
            {
                object value = ViewState["showSelectLink"];
                return value == null ? false : (bool)value;
            }
            set { ViewState["showSelectLink"] = value; }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        public bool ShowDeleteLink
        {
            get
            {
                object value = ViewState["showDeleteLink"];
                return value == null ? false : (bool)value;
            }
            set { ViewState["showDeleteLink"] = value; }
        }

        /// <summary>
        /// Because a null read falls back to the default, assigning null to this property reads
        /// back as "Select".
        /// </summary>
        [DefaultValue(DefaultSelectLinkText)]
        [Category("Appearance")]
        public string SelectLinkText
        {
            get
            {
                object value = ViewState["selectLinkText"];
                return value == null ? DefaultSelectLinkText : (string)value;
            }
            set { ViewState["selectLinkText"] = value; }
        }

        [DefaultValue(DefaultDeleteLinkText)]
        [Category("Appearance")]
        public string DeleteLinkText
        {
            get
            {
                object value = ViewState["deleteLinkText"];
                return value == null ? DefaultDeleteLinkText : (string)value;
            }
            set { ViewState["deleteLinkText"] = value; }
        }

        [DefaultValue("")]
        [Category("Behavior")]
        public string SortColumn
        {
            get
            {
                object value = ViewState["sortColumn"];
                return value == null ? string.Empty : (string)value;
            }
            set { ViewState["sortColumn"] = value; }
        }

        /// <summary>
        /// Only Descending is sent to the client; Ascending is treated as the unstated default.
        /// </summary>
        [DefaultValue(GridSortOrder.Ascending)]
        [Category("Behavior")]
        public GridSortOrder SortOrder
        {
            get
            {
                object value = ViewState["sortOrder"];
                return value == null ? GridSortOrder.Ascending : (GridSortOrder)value;
            }
            set { ViewState["sortOrder"] = value; }
        }

        [DefaultValue("")]
        [Category("Appearance")]
        public string SortOrderAscendingImage
        {
            get
            {
                object value = ViewState["sortOrderAscendingImage"];
                return value == null ? string.Empty : (string)value;
            }
            set { ViewState["sortOrderAscendingImage"] = value; }
        }

        [DefaultValue("")]
        [Category("Appearance")]
        public string SortOrderDescendingImage
        {
            get
            {
                object value = ViewState["sortOrderDescendingImage"];
                return value == null ? string.Empty : (string)value;
            }
            set { ViewState["sortOrderDescendingImage"] = value; }
        }

        /// <summary>
        /// The collection is created on first access. If the grid is already tracking view state,
        /// the new collection starts tracking at once so that later edits to it are saved.
        /// Otherwise TrackViewState on the grid starts the tracking later.
        /// </summary>
        [Category("Data")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridColumnCollection Columns
        {
            get
            {
                if (_columns == null)
                {
                    _columns = new GridColumnCollection();

                    if (this.IsTrackingViewState)
                        _columns.TrackViewState();
                }

                return _columns;
            }
        }

        #endregion

        #region Control Methods

        /// <summary>
        /// Throws when the page has no ScriptManager. RegisterScriptControl must run here, before
        /// Render calls RegisterScriptDescriptors, because the ScriptManager rejects descriptors
        /// from a control it has not registered.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            ScriptManager scriptManager = ScriptManager.GetCurrent(Page);

            if (scriptManager == null)
                throw new InvalidOperationException("ScriptManager required on the page.");

            scriptManager.RegisterScriptControl(this);
        }

        /// <summary>
        /// Attributes are queued on the writer and attach to the next RenderBeginTag, so all of
        /// them must be added first. The table is closed immediately and no rows are written here;
        /// for example, Border=1 with CssClass "grid" gives &lt;table id=".." border="1"
        /// class="grid"&gt;&lt;/table&gt;.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);

            if (this.Border > -1)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Border, this.Border.ToString(CultureInfo.InvariantCulture));
            }

            if (this.CellPadding > -1)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, this.CellPadding.ToString(CultureInfo.InvariantCulture));
            }

            if (this.CellSpacing > -1)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, this.CellSpacing.ToString(CultureInfo.InvariantCulture));
            }

            if (this.CssClass.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderEndTag();

            // Skipped at design time. Otherwise GetCurrent is assumed to be non-null because
            // OnPreRender already threw if no ScriptManager was present.
            if (!this.DesignMode)
            {
                ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
            }
        }

        /// <summary>
        /// Columns created later start tracking in the Columns getter, so only an existing
        /// collection needs the call here.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();

            if (_columns != null)
                _columns.TrackViewState();
        }

        protected override object SaveViewState()
        {
            // Always a two-slot array: the control's own bag, then the column states, or null when
            // the collection was never created.
            return new object[] { base.SaveViewState(), _columns == null ? null : _columns.SaveViewState() };
        }

        protected override void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                object[] state = (object[])savedState;

                base.LoadViewState(state[0]);
                // Loading goes through the Columns getter so the collection is created if needed.
                // Columns already added from markup are updated by position, and extra saved
                // entries are appended.
                this.Columns.LoadViewState(state[1]);
            }
        }

        #endregion

        #region IScriptControl Members

        public IEnumerable<ScriptDescriptor> GetScriptDescriptors()
        {
            // The client type name is the runtime type's full name, "Ajax.Controls.Grid" for this
            // class, and it changes for a subclass.
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(this.GetType().FullName, this.ClientID);

            if (this.CssClass != string.Empty)
                descriptor.AddProperty("cssClass", this.CssClass);

            if (this.HeaderCssClass != string.Empty)
                descriptor.AddProperty("headerCssClass", this.HeaderCssClass);

            if (this.RowCssClass != string.Empty)
                descriptor.AddProperty("rowCssClass", this.RowCssClass);

            if (this.AlternatingRowCssClass != string.Empty)
                descriptor.AddProperty("alternatingRowCssClass", this.AlternatingRowCssClass);

            if (this.Border != -1)
                descriptor.AddProperty("border", this.Border);

            if (this.CellPadding != -1)
                descriptor.AddProperty("cellPadding", this.CellPadding);

            if (this.CellSpacing != -1)
                descriptor.AddProperty("cellSpacing", this.CellSpacing);

            if (this.ShowSelectLink != false)
                descriptor.AddProperty("showSelectLink", this.ShowSelectLink);

            if (this.ShowDeleteLink != false)
                descriptor.AddProperty("showDeleteLink", this.ShowDeleteLink);

            if (this.SelectLinkText != DefaultSelectLinkText)
                descriptor.AddProperty("selectLinkText", this.SelectLinkText);

            if (this.DeleteLinkText != DefaultDeleteLinkText)
                descriptor.AddProperty("deleteLinkText", this.DeleteLinkText);

            if (this.SortColumn != string.Empty)
                descriptor.AddProperty("sortColumn", this.SortColumn);

            if (this.SortOrder != GridSortOrder.Ascending)
                descriptor.AddProperty("sortOrder", this.SortOrder);

            if (this.SortOrderAscendingImage != string.Empty)
                descriptor.AddProperty("sortOrderAscendingImage", this.SortOrderAscendingImage);

            if (this.SortOrderDescendingImage != string.Empty)
                descriptor.AddProperty("sortOrderDescendingImage", this.SortOrderDescendingImage);

            // Each column becomes a JavaScript constructor expression. They are joined into an
            // array literal such as "[new Ajax.Controls.GridColumn(...), new
            // Ajax.Controls.GridColumn(...)]", or "[]" when there are no columns.
            string[] columns = new string[this.Columns.Count];

            for (int i = 0; i < this.Columns.Count; i++)
            {
                columns[i] = this.Columns[i].ToJSConstructor();
            }

            // AddScriptProperty emits the text as script, not as a quoted string, so the client
            // receives real column objects.
            descriptor.AddScriptProperty("columns", "[" + string.Join(", ", columns) + "]");

            yield return descriptor;
        }

        public IEnumerable<ScriptReference> GetScriptReferences()
        {
            // The URL points to the embedded script declared by the WebResource attribute. The
            // lookup uses the assembly of the runtime type, so a subclass from another assembly
            // would not find it.
            yield return new ScriptReference(Page.ClientScript.GetWebResourceUrl(this.GetType(), "Ajax.Controls.Grid.Grid.js"));
        }

        #endregion
    }
}
