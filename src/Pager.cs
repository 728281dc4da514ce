using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web;
using System.ComponentModel;
using System.Security.Permissions;

[assembly: WebResource("Ajax.Controls.Pager.Pager.js", "text/javascript")]

namespace Ajax.Controls {
    /// <summary>
    /// A full flagged pagination control with ajax behaviors.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [Designer(typeof(PagerDesigner))]
    [ToolboxData("<{0}:Pager runat=\"server\"></{0}:Pager>")]
    [DefaultProperty("RowPerPage")]
    public class Pager : Control, IScriptControl {
        private const string DefaultFirstText = "<<";
        private const string DefaultPreviousText = "<";
        private const string DefaultNextText = ">";
        private const string DefaultLastText = ">>";
        private const int DefaultRowPerPage = 10;
        private const int DefaultCurrentPage = 1;
        private const int DefaultSliderSize = 8;

        #region Control properties

        #region Style properties

        /// <summary>
        /// DIV CSS class name.
        /// </summary>
        [Category("Styles")]
        [DefaultValue("")]
        public string CssClass {
            get {
                Object onjCssClass = ViewState["cssClass"];
                return (null == onjCssClass ? String.Empty : (string)onjCssClass);
            }
            set {
                ViewState["cssClass"] = value;
            }
        }

        /// <summary>
        /// DIV-info CSS class name.
        /// </summary>
        [Category("Styles")]
        [DefaultValue("")]
        public string InfoCssClass {
            get {
                Object onjInfoCssClass = ViewState["infoCssClass"];
                return (null == onjInfoCssClass ? String.Empty : (string)onjInfoCssClass);
            }
            set {
                ViewState["infoCssClass"] = value;
            }
        }
        /// <summary>
        /// Indicates the CSS class name for the current page number
        /// </summary>
        [Category("Styles")]
        [DefaultValue("")]
        public string CurrentPageCssClass {
            get {
                Object onjCurrentPageCssClass = ViewState["currentPageCssClass"];
                return (null == onjCurrentPageCssClass ? String.Empty : (string)onjCurrentPageCssClass);
            }
            set {
                ViewState["currentPageCssClass"] = value;
            }
        }
        /// <summary>
        /// Indicates the CSS class name for the other page number
        /// </summary>
        [Category("Styles")]
        [DefaultValue("")]
        public string OtherPageCssClass {
            get {
                Object onjOtherPageCssClass = ViewState["otherPageCssClass"];
                return (null == onjOtherPageCssClass ? String.Empty : (string)onjOtherPageCssClass);
            }
            set {
                ViewState["otherPageCssClass"] = value;
            }
        }

        /// <summary>
        /// Indicates the text for the first page link
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("<<")]
        [Localizable(true)]
        public string FirstText {
            get {
                Object onjFirstText = ViewState["firstText"];
                return (null == onjFirstText ? DefaultFirstText : (string)onjFirstText);
            }
            set {
                ViewState["firstText"] = value;
            }
        }

        /// <summary>
        /// Indicates the text for the previous page link
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("<")]
        [Localizable(true)]
        public string PreviousText {
            get {
                Object onjPreviousText = ViewState["previousText"];
                return (null == onjPreviousText ? DefaultPreviousText : (string)onjPreviousText);
            }
            set {
                ViewState["previousText"] = value;
            }
        }

        /// <summary>
        /// Indicates the text for the next page link
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(">")]
        [Localizable(true)]
        public string NextText {
            get {
                Object onjNextText = ViewState["nextText"];
                return (null == onjNextText ? DefaultNextText : (string)onjNextText);
            }
            set {
                ViewState["nextText"] = value;
            }
        }

        /// <summary>
        /// Indicates the text for the last page link
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(">>")]
        [Localizable(true)]
        public string LastText {
            get {
                Object onjLastText = ViewState["lastText"];
                return (null == onjLastText ? DefaultLastText : (string)onjLastText);
            }
            set {
                ViewState["lastText"] = value;
            }
        }

        /// <summary>
        /// Determines if the tooltip displays a second line (first is the "page number").
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowTip {
            get {
                Object onjShowTip = ViewState["showTip"];
                return (null == onjShowTip || (bool)onjShowTip);
            }
            set {
                ViewState["showTip"] = value;
            }
        }


        /// <summary>
        /// Determines if the info "Page X of Y" is displayed.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ShowInfo {
            get {
                Object onjShowInfo = ViewState["showInfo"];
                return (null != onjShowInfo && (bool)onjShowInfo);
            }
            set {
                ViewState["showInfo"] = value;
            }
        }

        /// <summary>
        /// Determines if the first/last page link is displayed.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowFirstAndLast {
            get {
                Object onjShowFirstAndLast = ViewState["showFirstAndLast"];
                return (null == onjShowFirstAndLast || (bool)onjShowFirstAndLast);
            }
            set {
                ViewState["showFirstAndLast"] = value;
            }
        }

        /// <summary>
        /// Determines if the previous/next page link is displayed.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ShowPreviousAndNext {
            get {
                Object onjShowPreviousAndNext = ViewState["showPreviousAndNext"];
                return (null != onjShowPreviousAndNext && (bool)onjShowPreviousAndNext);
            }
            set {
                ViewState["showPreviousAndNext"] = value;
            }
        }

        /// <summary>
        /// Determines if the page numbers between first and last page are displayed.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowNumbers {
            get {
                Object onjShowNumbers = ViewState["showNumbers"];
                return (null == onjShowNumbers || (bool)onjShowNumbers);
            }
            set {
                ViewState["showNumbers"] = value;
            }
        }

        #endregion

        #region Behavior properties
        /// <summary>
        /// Determines if a slider moving at mousemove on the top of page is displayed.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool UseSlider {
            get {
                Object onjUseSlider = ViewState["useSlider"];
                return (null == onjUseSlider || (bool)onjUseSlider);
            }
            set {
                ViewState["useSlider"] = value;
            }
        }

        /// <summary>
        /// Indicates the size of the slider (Count of pages/row displays).
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(8)]
        public int SliderSize {
            get {
                Object onjSliderSize = ViewState["sliderSize"];
                return (null == onjSliderSize ? DefaultSliderSize : (int)onjSliderSize);
            }
            set {
                ViewState["sliderSize"] = value;
            }
        }

        /// <summary>
        /// Indicates the row per page [page size]
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(10)]
        public int RowPerPage {
            get {
                Object onjRowPerPage = ViewState["rowPerPage"];
                return (null == onjRowPerPage ? DefaultRowPerPage : (int)onjRowPerPage);
            }
            set {
                ViewState["rowPerPage"] = value;
            }
        }

        /// <summary>
        /// Indicates the current page number
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(1)]
        public int CurrentPage {
            get {
                Object onjCurrentPage = ViewState["currentPage"];
                return null == onjCurrentPage ? DefaultCurrentPage : (int)onjCurrentPage;
            }
            set {
                ViewState["currentPage"] = value;
            }
        }

        /// <summary>
        /// Hides the pager on single page displaying.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool HideOnSinglePage {
            get {
                Object onjHideOnSinglePage = ViewState["hideOnSinglePage"];
                return (null == onjHideOnSinglePage || (bool)onjHideOnSinglePage);
            }
            set {
                ViewState["hideOnSinglePage"] = value;
            }
        }

        #endregion


        #endregion

        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);

            ScriptManager scriptManager = ScriptManager.GetCurrent(Page);
            if (null == scriptManager)
                throw new InvalidOperationException("ScriptManager required on the page.");

            scriptManager.RegisterScriptControl(this);
        }
        protected override void Render(HtmlTextWriter writer) {
            base.Render(writer);

            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (String.IsNullOrEmpty(CssClass) == false) {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();

            if (!DesignMode) {
                ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
            }
        }

        #region IScriptControl Members

        public IEnumerable<ScriptDescriptor> GetScriptDescriptors() {
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(GetType().FullName, ClientID);

            if (String.IsNullOrEmpty(CssClass) == false)
                descriptor.AddProperty("cssClass", CssClass);

            if (String.IsNullOrEmpty(InfoCssClass) == false)
                descriptor.AddProperty("infoCssClass", InfoCssClass);

            if (String.IsNullOrEmpty(CurrentPageCssClass) == false)
                descriptor.AddProperty("currentPageCssClass", CurrentPageCssClass);

            if (String.IsNullOrEmpty(OtherPageCssClass) == false)
                descriptor.AddProperty("otherPageCssClass", OtherPageCssClass);

            if (DefaultFirstText != FirstText)
                descriptor.AddProperty("firstText", FirstText);

            if (DefaultPreviousText != PreviousText)
                descriptor.AddProperty("previousText", PreviousText);

            if (DefaultNextText != NextText)
                descriptor.AddProperty("nextText", NextText);

            if (DefaultLastText != LastText)
                descriptor.AddProperty("lastText", LastText);

            if (ShowTip != true)
                descriptor.AddProperty("showTip", ShowTip);

            if (ShowInfo != false)
                descriptor.AddProperty("showInfo", ShowInfo);

            if (ShowFirstAndLast != true)
                descriptor.AddProperty("showFirstAndLast", ShowFirstAndLast);

            if (ShowPreviousAndNext != false)
                descriptor.AddProperty("showPreviousAndNext", ShowPreviousAndNext);

            if (ShowNumbers != true)
                descriptor.AddProperty("showNumbers", ShowNumbers);

            if (RowPerPage != DefaultRowPerPage)
                descriptor.AddProperty("rowPerPage", RowPerPage);

            if (CurrentPage != DefaultCurrentPage)
                descriptor.AddProperty("currentPage", CurrentPage);

            if (UseSlider != true)
                descriptor.AddProperty("useSlider", UseSlider);

            if (SliderSize != DefaultSliderSize)
                descriptor.AddProperty("sliderSize", SliderSize);

            if (HideOnSinglePage != true)
                descriptor.AddProperty("hideOnSinglePage", HideOnSinglePage);

            yield return descriptor;
        }

        public IEnumerable<ScriptReference> GetScriptReferences() {
            yield return new ScriptReference(Page.ClientScript.GetWebResourceUrl(GetType(), "Ajax.Controls.Pager.Pager.js"));
        }

        #endregion
    }
}
