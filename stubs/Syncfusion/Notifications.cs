// Stand-in for Syncfusion Blazor (not available here): SfToast as plain HTML <div role="status">
// messages and SfMessage as a plain HTML <div role="alert">.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>Severity of SfMessage; 0 (no name) is a plain message.</summary>
    public enum MessageSeverity
    {
        /// <summary>
        /// This stub names only Warning; Syncfusion's MessageSeverity also names Normal, Success,
        /// Info and Error, so a page that uses those does not compile against it.
        /// </summary>
        Warning = 1,
    }

    internal interface IToastHost
    {
        void SetPosition(ToastPosition position);
    }

    /// <summary>
    /// Shows a message box (title and content) for a few seconds after ShowAsync. ShowAsync() shows
    /// the Title/Content parameters; ShowAsync(model) shows the model's Title/Content/CssClass properties
    /// (a string model is the content).
    /// </summary>
    public class SfToast : ComponentBase, IToastHost, IDisposable
    {
        private sealed class Shown
        {
            public string Title, Content, CssClass;
        }

        private readonly List<Shown> _shown = new();
        private ToastPosition _position;
        private bool _attached;
        private bool _disposed;

        [Parameter] public string Title { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowCloseButton { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        /// <summary>Milliseconds a message stays.</summary>
        private const int Timeout = 5000;

        protected override void OnInitialized() => _attached = true;

        void IToastHost.SetPosition(ToastPosition position) => _position = position;

        /// <summary>
        /// Takes any object, where Syncfusion's ShowAsync takes a ToastModel; this stub also
        /// accepts a plain string as the content.
        /// </summary>
        public Task ShowAsync(object model = null)
        {
            var toast = new Shown
            {
                Title = Util.ReadString(model, "Title") ?? Title,
                Content = model as string ?? Util.ReadString(model, "Content") ?? Content,
                CssClass = Util.ReadString(model, "CssClass") ?? CssClass,
            };
            _shown.Add(toast);
            Update();
            _ = HideLater(toast);
            return Task.CompletedTask;
        }

        private async Task HideLater(Shown toast)
        {
            // Every message stays for the fixed 5000 ms; Syncfusion's SfToast takes this time from
            // its Timeout parameter, which this stub does not have.
            await Task.Delay(Timeout);
            if (_disposed || !_attached) { _shown.Remove(toast); return; }
            await InvokeAsync(() => { _shown.Remove(toast); StateHasChanged(); });
        }

        private void Update()
        {
            if (!_attached || _disposed) return;
            _ = InvokeAsync(StateHasChanged);
        }

        void IDisposable.Dispose() => _disposed = true;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<IToastHost>>(0);
            b.AddComponentParameter(1, "Value", (IToastHost)this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
            if (_shown.Count == 0) return;
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", _position == null ? "sf-toast-container"
                : $"sf-toast-container sf-toast-{_position.X?.ToLowerInvariant()}-{_position.Y?.ToLowerInvariant()}");
            foreach (var toast in _shown.ToList())
            {
                var t = toast;
                b.OpenElement(6, "div");
                b.AddAttribute(7, "class", string.IsNullOrEmpty(t.CssClass) ? "sf-toast" : "sf-toast " + t.CssClass);
                b.AddAttribute(8, "role", "status");
                if (!string.IsNullOrEmpty(t.Title))
                {
                    b.OpenElement(9, "div");
                    b.AddAttribute(10, "class", "sf-toast-title");
                    b.AddContent(11, t.Title);
                    b.CloseElement();
                }
                b.OpenElement(12, "div");
                b.AddAttribute(13, "class", "sf-toast-content");
                b.AddContent(14, t.Content);
                b.CloseElement();
                if (ShowCloseButton)
                {
                    b.OpenElement(15, "button");
                    b.AddAttribute(16, "type", "button");
                    b.AddAttribute(17, "class", "sf-toast-close");
                    b.AddAttribute(18, "aria-label", "Close");
                    b.AddAttribute(19, "onclick", EventCallback.Factory.Create(this, () => { _shown.Remove(t); }));
                    b.AddContent(20, "×");
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    /// <summary>Where the toasts are shown; becomes a class name on the container.</summary>
    public class ToastPosition : ComponentBase
    {
        [CascadingParameter] internal IToastHost Host { get; set; }

        [Parameter] public string X { get; set; }
        [Parameter] public string Y { get; set; }

        protected override void OnParametersSet() => Host?.SetPosition(this);
    }

    /// <summary>A message box shown while Visible.</summary>
    public class SfMessage : ComponentBase
    {
        [Parameter] public MessageSeverity Severity { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", Severity == MessageSeverity.Warning ? "sf-message sf-message-warning" : "sf-message");
            b.AddAttribute(2, "role", "alert");
            b.AddContent(3, ChildContent);
            b.CloseElement();
        }
    }
}
