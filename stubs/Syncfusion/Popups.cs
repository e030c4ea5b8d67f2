// Stand-in for Syncfusion Blazor (not available here): SfDialog as a plain HTML <div role="dialog">
// shown while visible, and SfTooltip as a plain HTML <span> whose tip shows while hovered.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Popups
{
    public enum DialogEffect
    {
        /// <summary>
        /// Only Fade is named here; Syncfusion's DialogEffect has further effects, such as Zoom and
        /// None.
        /// </summary>
        Fade,
    }

    public enum Position
    {
        /// <summary>
        /// Only BottomLeft is named here; Syncfusion's Position enum also names the other
        /// placements around the target.
        /// </summary>
        BottomLeft,
    }

    /// <summary>Raised by DialogEvents.Closed.</summary>
    public class CloseEventArgs
    {
    }

    internal interface IDialogHost : IChildHost
    {
    }

    /// <summary>
    /// Header, content and buttons in a &lt;div role="dialog"&gt; while Visible. ShowAsync/HideAsync (and
    /// the close icon) change the visibility and raise VisibleChanged; hiding raises DialogEvents.Closed.
    /// </summary>
    public class SfDialog : ComponentBase, IDialogHost
    {
        private DialogTemplates _templates;
        private readonly List<DialogButton> _buttons = new();
        private DialogEvents _events;
        private bool _attached;
        private bool _visible;
        private bool? _lastParameter;

        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string MinHeight { get; set; }
        /// <summary>
        /// Target and AllowPrerender are taken but not used in this stub, while Syncfusion's
        /// SfDialog is shown within the Target element.
        /// </summary>
        [Parameter] public string Target { get; set; }
        /// <summary>
        /// IsModal only sets aria-modal here; Syncfusion's SfDialog also shows an overlay that
        /// blocks the page behind the dialog.
        /// </summary>
        [Parameter] public bool IsModal { get; set; }
        [Parameter] public bool ShowCloseIcon { get; set; }
        [Parameter] public bool AllowPrerender { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnInitialized() => _attached = true;

        protected override async Task OnParametersSetAsync()
        {
            if (_lastParameter == Visible) return;
            _lastParameter = Visible;
            bool closing = _visible && !Visible;
            _visible = Visible;
            if (closing && _events != null) await Util.Raise(_events.Closed, new CloseEventArgs());
        }

        public async Task ShowAsync()
        {
            if (_visible) return;
            _visible = true;
            await VisibleChanged.InvokeAsync(true);
            if (_attached) StateHasChanged();
        }

        public async Task HideAsync()
        {
            if (!_visible) return;
            _visible = false;
            await VisibleChanged.InvokeAsync(false);
            if (_events != null) await Util.Raise(_events.Closed, new CloseEventArgs());
            if (_attached) StateHasChanged();
        }

        void IChildHost.Register(object child)
        {
            bool added = false;
            switch (child)
            {
                case DialogTemplates t when !ReferenceEquals(t, _templates): _templates = t; added = true; break;
                case DialogButton bt when !_buttons.Contains(bt): _buttons.Add(bt); added = true; break;
                case DialogEvents e when !ReferenceEquals(e, _events): _events = e; added = true; break;
            }
            if (added && _attached) StateHasChanged();
        }

        void IChildHost.Unregister(object child)
        {
            if (ReferenceEquals(child, _templates)) _templates = null;
            if (child is DialogButton bt) _buttons.Remove(bt);
            if (ReferenceEquals(child, _events)) _events = null;
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!_visible) return;
            var style = string.Join(";", new[]
            {
                string.IsNullOrEmpty(Width) ? null : $"width:{Util.Size(Width)}",
                string.IsNullOrEmpty(MinHeight) ? null : $"min-height:{Util.Size(MinHeight)}",
            }.Where(s => s != null));
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, Util.Attrs(AdditionalAttributes, "class"));
            b.AddAttribute(2, "class", Util.Css(AdditionalAttributes, "sf-dialog"));
            b.AddAttribute(3, "role", "dialog");
            b.AddAttribute(4, "aria-modal", IsModal ? "true" : "false");
            if (style.Length > 0) b.AddAttribute(5, "style", style);
            b.OpenComponent<CascadingValue<IDialogHost>>(6);
            b.AddComponentParameter(7, "Value", (IDialogHost)this);
            b.AddComponentParameter(8, "IsFixed", true);
            b.AddComponentParameter(9, "ChildContent", (RenderFragment)(c =>
            {
                c.OpenComponent<Deferred>(0);
                c.AddComponentParameter(1, "ChildContent", (RenderFragment)RenderHeader);
                c.CloseComponent();
                c.OpenElement(2, "div");
                c.AddAttribute(3, "class", "sf-dialog-content");
                c.AddContent(4, ChildContent);
                c.OpenComponent<Deferred>(5);
                c.AddComponentParameter(6, "ChildContent", (RenderFragment)(r => r.AddContent(0, _templates?.Content)));
                c.CloseComponent();
                c.CloseElement();
                c.OpenComponent<Deferred>(7);
                c.AddComponentParameter(8, "ChildContent", (RenderFragment)RenderButtons);
                c.CloseComponent();
            }));
            b.CloseComponent();
            b.CloseElement();
        }

        private void RenderHeader(RenderTreeBuilder b)
        {
            if (_templates?.Header == null && !ShowCloseIcon) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-dialog-header");
            b.AddContent(2, _templates?.Header);
            if (ShowCloseIcon)
            {
                b.OpenElement(3, "button");
                b.AddAttribute(4, "type", "button");
                b.AddAttribute(5, "class", "sf-dialog-close");
                b.AddAttribute(6, "aria-label", "Close");
                b.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, HideAsync));
                b.AddContent(8, "×");
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void RenderButtons(RenderTreeBuilder b)
        {
            var buttons = _buttons;
            if (buttons.Count == 0) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-dialog-footer");
            foreach (var button in buttons.ToList())
            {
                var bt = button;
                b.OpenElement(2, "button");
                b.AddAttribute(3, "type", "button");
                b.AddAttribute(4, "class", bt.IsPrimary ? "sf-dialog-button sf-primary" : "sf-dialog-button");
                b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => Util.Raise(bt.OnClick, e)));
                b.AddContent(6, bt.Content);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    /// <summary>The dialog's Header and Content.</summary>
    public class DialogTemplates : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IDialogHost Host { get; set; }

        [Parameter] public RenderFragment Header { get; set; }
        [Parameter] public RenderFragment Content { get; set; }

        protected override void OnParametersSet() => _registration.Update(Host, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class DialogButtons : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    /// <summary>A footer button of the dialog.</summary>
    public class DialogButton : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IDialogHost Host { get; set; }

        [Parameter] public string Content { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        protected override void OnParametersSet() => _registration.Update(Host, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    /// <summary>
    /// Only Closed is offered here; Syncfusion's DialogEvents has further events, such as Opened
    /// and OnOpen.
    /// </summary>
    public class DialogEvents : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IDialogHost Host { get; set; }

        [Parameter] public EventCallback<CloseEventArgs> Closed { get; set; }

        protected override void OnParametersSet() => _registration.Update(Host, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    /// <summary>
    /// Effect is taken but ignored here; Syncfusion's SfDialog plays the named animation when it
    /// shows and hides.
    /// </summary>
    public class DialogAnimationSettings : ComponentBase
    {
        [Parameter] public DialogEffect Effect { get; set; }
    }

    /// <summary>The content, with ContentTemplate shown next to it while the pointer is over it.</summary>
    public class SfTooltip : ComponentBase
    {
        private bool _open;

        /// <summary>
        /// Position is taken but ignored: the tip is always rendered right after the content inside
        /// the same span, whereas Syncfusion's SfTooltip places it around the target according to
        /// Position.
        /// </summary>
        [Parameter] public Position Position { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "sf-tooltip");
            b.AddAttribute(2, "onmouseenter", EventCallback.Factory.Create(this, () => _open = true));
            b.AddAttribute(3, "onmouseleave", EventCallback.Factory.Create(this, () => _open = false));
            b.AddContent(4, ChildContent);
            if (_open && ContentTemplate != null)
            {
                b.OpenElement(5, "span");
                b.AddAttribute(6, "class", "sf-tooltip-content");
                b.AddAttribute(7, "role", "tooltip");
                b.AddContent(8, ContentTemplate);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
