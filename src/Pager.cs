/*
 * Server-side half of an ajax pager: it keeps its settings in ViewState, renders only an empty div
 * carrying the client id and optional CSS class, and hands the settings to a client script
 * component that builds the actual links. During PreRender it registers itself with the page's
 * ScriptManager. During Render it writes the div and then registers its script descriptors, so
 * PreRender must have run first. GetScriptDescriptors forwards only settings that differ from
 * their defaults, and GetScriptReferences points the browser at the embedded Pager.js resource.
 */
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
        /// <summary>
        /// Each default is used three times: as the getter fallback when ViewState holds nothing,
        /// in the DefaultValue attribute, and in GetScriptDescriptors to decide whether the value
        /// is sent to the client. Changing one constant moves all three together.
        /// </summary>
        private const string DefaultFirstText = "<<";
        private const string DefaultPreviousText = "<";
        private const string DefaultNextText = ">";
        private const string DefaultLastText = ">>";
        /// <summary>
        /// Page size reported when RowPerPage has never been set.
        /// </summary>
        private const int DefaultRowPerPage = 10;
        /// <summary>
        /// Pages are numbered from 1, so the first page is the starting default.
        /// </summary>
        private const int DefaultCurrentPage = 1;
        /// <summary>
        /// Slider size, in pages, reported when SliderSize has never been set.
        /// </summary>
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
                // An unset key reads as an empty string rather than null, so Render,
                // GetScriptDescriptors and the designer can test IsNullOrEmpty or Length without
                // their own null check.
                Object objCssClass = ViewState["cssClass"];
                return (null == objCssClass ? String.Empty : (string)objCssClass);
            }
            set {
                // Kept in ViewState, so a value set before view state is saved is restored on
                // postback without being set again.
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
                Object objInfoCssClass = ViewState["infoCssClass"];
                return (null == objInfoCssClass ? String.Empty : (string)objInfoCssClass);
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
                Object objCurrentPageCssClass = ViewState["currentPageCssClass"];
                return (null == objCurrentPageCssClass ? String.Empty : (string)objCurrentPageCssClass);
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
                Object objOtherPageCssClass = ViewState["otherPageCssClass"];
                return (null == objOtherPageCssClass ? String.Empty : (string)objOtherPageCssClass);
            }
            set {
                ViewState["otherPageCssClass"] = value;
            }
        }

        /// <summary>
        /// Indicates the text for the first page link
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultFirstText)]
        [Localizable(true)]
        public string FirstText {
            get {
                Object objFirstText = ViewState["firstText"];
                // Falls back to the constant, so an unset text and one explicitly set to the same
                // characters read alike, and neither is sent to the client.
                return (null == objFirstText ? DefaultFirstText : (string)objFirstText);
            }
            set {
                ViewState["firstText"] = value;
            }
        }

        /// <summary>
        /// Indicates the text for the previous page link
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultPreviousText)]
        [Localizable(true)]
        public string PreviousText {
            get {
                Object objPreviousText = ViewState["previousText"];
                return (null == objPreviousText ? DefaultPreviousText : (string)objPreviousText);
            }
            set {
                ViewState["previousText"] = value;
            }
        }

        /// <summary>
        /// Indicates the text for the next page link
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultNextText)]
        [Localizable(true)]
        public string NextText {
            get {
                Object objNextText = ViewState["nextText"];
                return (null == objNextText ? DefaultNextText : (string)objNextText);
            }
            set {
                ViewState["nextText"] = value;
            }
        }

        /// <summary>
        /// Indicates the text for the last page link
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultLastText)]
        [Localizable(true)]
        public string LastText {
            get {
                Object objLastText = ViewState["lastText"];
                return (null == objLastText ? DefaultLastText : (string)objLastText);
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
                Object objShowTip = ViewState["showTip"];
                // Absent means true: the null test short-circuits before the cast, so only an
                // explicitly stored false turns the tip's second line off.
                return (null == objShowTip || (bool)objShowTip);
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
                Object objShowInfo = ViewState["showInfo"];
                // Opposite pattern to ShowTip: absent means false, and only a stored true enables
                // the info line.
                return (null != objShowInfo && (bool)objShowInfo);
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
                Object objShowFirstAndLast = ViewState["showFirstAndLast"];
                // Absent reads as true, matching DefaultValue(true), so only a stored false is
                // forwarded to the client.
                return (null == objShowFirstAndLast || (bool)objShowFirstAndLast);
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
                Object objShowPreviousAndNext = ViewState["showPreviousAndNext"];
                // Absent reads as false, so previous and next links appear only after an explicit
                // true.
                return (null != objShowPreviousAndNext && (bool)objShowPreviousAndNext);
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
                Object objShowNumbers = ViewState["showNumbers"];
                return (null == objShowNumbers || (bool)objShowNumbers);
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
                Object objUseSlider = ViewState["useSlider"];
                // Absent reads as true; the descriptor carries useSlider only when it has been set
                // to false.
                return (null == objUseSlider || (bool)objUseSlider);
            }
            set {
                ViewState["useSlider"] = value;
            }
        }

        /// <summary>
        /// Indicates the size of the slider (Count of pages/row displays).
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(DefaultSliderSize)]
        public int SliderSize {
            get {
                Object objSliderSize = ViewState["sliderSize"];
                // No range check here; whatever int is stored is returned and, when it differs
                // from the default, sent to the client unchanged.
                return (null == objSliderSize ? DefaultSliderSize : (int)objSliderSize);
            }
            set {
                ViewState["sliderSize"] = value;
            }
        }

        /// <summary>
        /// Indicates the row per page [page size]
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultRowPerPage)]
        public int RowPerPage {
            get {
                Object objRowPerPage = ViewState["rowPerPage"];
                // With RowPerPage set to 25 this returns 25 and the descriptor gains rowPerPage
                // 25; set to 10 it equals the default and nothing is sent.
                return (null == objRowPerPage ? DefaultRowPerPage : (int)objRowPerPage);
            }
            set {
                ViewState["rowPerPage"] = value;
            }
        }

        /// <summary>
        /// Indicates the current page number
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(DefaultCurrentPage)]
        public int CurrentPage {
            get {
                Object objCurrentPage = ViewState["currentPage"];
                // After CurrentPage = 3 this returns 3 and the descriptor carries currentPage 3;
                // an unset value reads as 1 and is left out of the descriptor.
                return null == objCurrentPage ? DefaultCurrentPage : (int)objCurrentPage;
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
                Object objHideOnSinglePage = ViewState["hideOnSinglePage"];
                // Defaults to true; only a stored false reaches the client as hideOnSinglePage.
                return (null == objHideOnSinglePage || (bool)objHideOnSinglePage);
            }
            set {
                ViewState["hideOnSinglePage"] = value;
            }
        }

        #endregion


        #endregion

        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);

            // A ScriptManager is mandatory: without one the control cannot register, so the
            // request fails here with InvalidOperationException instead of emitting a div that no
            // script would fill.
            ScriptManager scriptManager = ScriptManager.GetCurrent(Page);
            if (null == scriptManager)
                throw new InvalidOperationException("ScriptManager required on the page.");

            // Registering in PreRender is what allows Render to call RegisterScriptDescriptors
            // later; ScriptManager refuses descriptors from script controls it has not seen
            // registered.
            scriptManager.RegisterScriptControl(this);
        }
        protected override void Render(HtmlTextWriter writer) {
            // Control.Render renders any child controls, so they appear before the pager div.
            base.Render(writer);

            // The div's id is the ClientID, the same id given to the ScriptControlDescriptor,
            // which is how the client component finds its element.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (String.IsNullOrEmpty(CssClass) == false) {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            }
            // The div is written empty; its contents come from the client script at run time.
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();

            // At design time no ScriptManager work is done; PagerDesigner supplies the preview
            // markup instead.
            if (!DesignMode) {
                ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
            }
        }

        #region IScriptControl Members

        public IEnumerable<ScriptDescriptor> GetScriptDescriptors() {
            // The client component type is named after the runtime type's full name, so a subclass
            // is described under its own name rather than this class's.
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(GetType().FullName, ClientID);

            // Every property below is added only when it differs from its default, keeping the
            // emitted script short; omitted properties are left to whatever defaults the client
            // component applies.
            if (String.IsNullOrEmpty(CssClass) == false)
                descriptor.AddProperty("cssClass", CssClass);

            if (String.IsNullOrEmpty(InfoCssClass) == false)
                descriptor.AddProperty("infoCssClass", InfoCssClass);

            if (String.IsNullOrEmpty(CurrentPageCssClass) == false)
                descriptor.AddProperty("currentPageCssClass", CurrentPageCssClass);

            if (String.IsNullOrEmpty(OtherPageCssClass) == false)
                descriptor.AddProperty("otherPageCssClass", OtherPageCssClass);

            // String comparison here is by value, so a FirstText set to the same characters as the
            // default is treated as unset.
            if (DefaultFirstText != FirstText)
                descriptor.AddProperty("firstText", FirstText);

            if (DefaultPreviousText != PreviousText)
                descriptor.AddProperty("previousText", PreviousText);

            if (DefaultNextText != NextText)
                descriptor.AddProperty("nextText", NextText);

            if (DefaultLastText != LastText)
                descriptor.AddProperty("lastText", LastText);

            // Boolean flags follow the same rule: default-true flags are sent only when false,
            // default-false flags only when true.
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

            // Integers are compared against their constants; for example SliderSize 12 is sent,
            // SliderSize 8 is not.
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

            // A single descriptor is produced, and the iterator body runs only when ScriptManager
            // enumerates the result.
            yield return descriptor;
        }

        public IEnumerable<ScriptReference> GetScriptReferences() {
            // The resource name must match the WebResource attribute declared above; GetType()
            // selects the assembly in which the resource is looked up.
            yield return new ScriptReference(Page.ClientScript.GetWebResourceUrl(GetType(), "Ajax.Controls.Pager.Pager.js"));
        }

        #endregion
    }
}
