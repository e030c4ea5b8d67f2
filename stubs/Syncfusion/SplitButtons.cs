// Stand-in for Syncfusion Blazor (not available here): SfDropDownButton as a plain HTML <button>
// that opens a list of item buttons; choosing one raises ItemSelected with the item.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>Raised when a menu item is chosen.</summary>
    public class MenuEventArgs
    {
        public DropDownMenuItem Item { get; set; }
    }

    internal interface IMenuHost : IChildHost
    {
    }

    /// <summary>The ChildContent is the button's caption (its DropDownMenuItems and DropDownButtonEvents
    /// render nothing there); a click opens the list of the items.</summary>
    public class SfDropDownButton : ComponentBase, IMenuHost
    {
        private readonly List<DropDownMenuItem> _items = new();
        private DropDownButtonEvents _events;
        private bool _open;
        private bool _attached;

        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnInitialized() => _attached = true;

        void IChildHost.Register(object child)
        {
            bool added = false;
            if (child is DropDownMenuItem item && !_items.Contains(item)) { _items.Add(item); added = true; }
            if (child is DropDownButtonEvents events && !ReferenceEquals(events, _events)) { _events = events; added = true; }
            if (added && _attached && _open) StateHasChanged();
        }

        void IChildHost.Unregister(object child)
        {
            if (child is DropDownMenuItem item) _items.Remove(item);
            if (ReferenceEquals(child, _events)) _events = null;
        }

        private async Task Choose(DropDownMenuItem item)
        {
            _open = false;
            if (_events != null) await Util.Raise(_events.ItemSelected, new MenuEventArgs { Item = item });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "sf-dropdownbutton");
            b.OpenComponent<CascadingValue<IMenuHost>>(2);
            b.AddComponentParameter(3, "Value", (IMenuHost)this);
            b.AddComponentParameter(4, "IsFixed", true);
            b.AddComponentParameter(5, "ChildContent", (RenderFragment)(c =>
            {
                c.OpenElement(0, "button");
                c.AddAttribute(1, "type", "button");
                c.AddAttribute(2, "class", string.IsNullOrEmpty(CssClass) ? "sf-button" : "sf-button " + CssClass);
                c.AddAttribute(3, "disabled", Disabled);
                c.AddAttribute(4, "aria-haspopup", "menu");
                c.AddAttribute(5, "aria-expanded", _open ? "true" : "false");
                c.AddAttribute(6, "onclick", EventCallback.Factory.Create(this, () => { _open = !_open; }));
                c.AddContent(7, ChildContent);
                c.CloseElement();
                c.OpenComponent<Deferred>(8);
                c.AddComponentParameter(9, "ChildContent", (RenderFragment)RenderMenu);
                c.CloseComponent();
            }));
            b.CloseComponent();
            b.CloseElement();
        }

        private void RenderMenu(RenderTreeBuilder b)
        {
            if (!_open || Disabled) return;
            b.OpenElement(0, "ul");
            b.AddAttribute(1, "class", "sf-dropdown-menu");
            b.AddAttribute(2, "role", "menu");
            foreach (var item in _items.ToList())
            {
                var it = item;
                b.OpenElement(3, "li");
                if (item.Separator)
                {
                    b.AddAttribute(4, "class", "sf-separator");
                    b.AddAttribute(5, "role", "separator");
                }
                else
                {
                    b.OpenElement(6, "button");
                    b.AddAttribute(7, "type", "button");
                    b.AddAttribute(8, "role", "menuitem");
                    b.AddAttribute(9, "id", item.Id);
                    b.AddAttribute(10, "onclick", EventCallback.Factory.Create(this, () => Choose(it)));
                    b.AddContent(11, item.Text);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    public class DropDownMenuItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    /// <summary>A menu item; also the Item of MenuEventArgs.</summary>
    public class DropDownMenuItem : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IMenuHost Host { get; set; }

        /// <summary>
        /// This stub's item takes only Text, Id and Separator; Syncfusion's DropDownMenuItem also
        /// takes IconCss and Url, and this stub has neither.
        /// </summary>
        [Parameter] public string Text { get; set; }
        [Parameter] public string Id { get; set; }
        [Parameter] public bool Separator { get; set; }

        protected override void OnParametersSet() => _registration.Update(Host, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class DropDownButtonEvents : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IMenuHost Host { get; set; }

        [Parameter] public EventCallback<MenuEventArgs> ItemSelected { get; set; }

        protected override void OnParametersSet() => _registration.Update(Host, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }
}
