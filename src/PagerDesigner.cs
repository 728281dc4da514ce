/*
 * Produces design-time preview markup for the pager, since the real control renders only an empty
 * div that script fills in. Initialize keeps a typed reference to the control, which
 * GetDesignTimeHtml then reads for CSS classes, link texts and show flags. The preview is a fixed
 * sample of ten pages with page 1 current, laid out as info, first, previous, numbers, next and
 * last, each part present only when its flag is set.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Web.UI;
using System.IO;

namespace Ajax.Controls {
    #region PagerDesigner

    sealed class PagerDesigner : ControlDesigner {
        /// <summary>
        /// Set in Initialize; GetDesignTimeHtml relies on Initialize having run first.
        /// </summary>
        private Pager _pager;

        public override string GetDesignTimeHtml() {
            StringBuilder sb = new StringBuilder();
            // Invariant culture keeps the generated markup independent of the designer's locale.
            StringWriter sw = new StringWriter(sb, System.Globalization.CultureInfo.InvariantCulture);
            HtmlTextWriter writer = new HtmlTextWriter(sw);

            // AddAttribute queues an attribute for the next RenderBeginTag, so each class must be
            // added directly before its own span, and each href directly before its anchor.
            if (_pager.CssClass.Length > 0) {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, _pager.CssClass);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (_pager.ShowInfo) {
                if (_pager.InfoCssClass.Length > 0) {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, _pager.InfoCssClass);
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                // Sample values only; the control's CurrentPage and RowPerPage are not consulted.
                writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Page {0} of {1}", 1, 10));
                writer.RenderEndTag();
            }
            if (_pager.ShowFirstAndLast) {
                if (_pager.OtherPageCssClass.Length > 0) {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, _pager.OtherPageCssClass);
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                // The links point nowhere, so clicking the preview does nothing.
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(_pager.FirstText);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            if (_pager.ShowPreviousAndNext) {
                if (_pager.OtherPageCssClass.Length > 0) {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, _pager.OtherPageCssClass);
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(_pager.PreviousText);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            if (_pager.ShowNumbers) {
                // Ten sample pages: page 1 stands in for the current page as plain text in a span
                // with CurrentPageCssClass, while pages 2 to 10 get OtherPageCssClass and an inert
                // link.
                for (int i = 1; i <= 10; i++) {
                    if (i == 1) {
                        if (_pager.CurrentPageCssClass.Length > 0) {
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, _pager.CurrentPageCssClass);
                        }
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.Write(i.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        writer.RenderEndTag();
                    }
                    else {
                        if (_pager.OtherPageCssClass.Length > 0) {
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, _pager.OtherPageCssClass);
                        }
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
                        writer.RenderBeginTag(HtmlTextWriterTag.A);
                        writer.Write(i.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        writer.RenderEndTag();
                        writer.RenderEndTag();
                    }
                }
            }
            if (_pager.ShowPreviousAndNext) {
                if (_pager.OtherPageCssClass.Length > 0) {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, _pager.OtherPageCssClass);
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(_pager.NextText);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            if (_pager.ShowFirstAndLast) {
                if (_pager.OtherPageCssClass.Length > 0) {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, _pager.OtherPageCssClass);
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(_pager.LastText);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            // Closing the writer flushes everything into sb, which stays readable afterwards.
            writer.Close();

            return sb.ToString();
        }

        public override void Initialize(IComponent component) {
            // The cast comes before base.Initialize, so a component that is not a Pager throws
            // InvalidCastException here.
            _pager = (Pager)component;
            base.Initialize(component);
        }
    }

    #endregion
}
