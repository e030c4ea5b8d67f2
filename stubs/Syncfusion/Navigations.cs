// Stand-in for Syncfusion Blazor (not available here): SfToolbar as a plain HTML button bar and
// SfTab as plain HTML tab buttons with the selected item's content.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Navigations
{
    public enum ItemType
    {
        Button,
        Input,
    }

    /// <summary>Alignment of a toolbar item; 0 (no name) is the default left alignment.</summary>
    public enum ItemAlign
    {
        Right = 1,
    }

    public enum OverflowMode
    {
        Scrollable,
    }

    /// <summary>Raised when a toolbar item is clicked.</summary>
    public class ClickEventArgs
    {
        public ToolbarItem Item { get; set; }
    }

    /// <summary>Raised when a tab is selected.</summary>
    public class SelectEventArgs
    {
        public int SelectedIndex { get; set; }
    }

    internal interface IToolbarHost : IChildHost
    {
    }

    /// <summary>A bar of buttons (or item templates); a click raises ToolbarEvents.Clicked with the item.</summary>
    public class SfToolbar : ComponentBase, IToolbarHost
    {
        private readonly List<ToolbarItem> _items = new();
        private ToolbarEvents _events;
        private bool _attached;

        [Parameter] public string Width { get; set; }
        /// <summary>
        /// OverflowMode is accepted but unused. Items never scroll or collapse the way Syncfusion's
        /// toolbar handles overflow.
        /// </summary>
        [Parameter] public OverflowMode OverflowMode { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnInitialized() => _attached = true;

        void IChildHost.Register(object child)
        {
            bool added = false;
            if (child is ToolbarItem item && !_items.Contains(item)) { _items.Add(item); added = true; }
            if (child is ToolbarEvents events && !ReferenceEquals(events, _events)) { _events = events; added = true; }
            if (added && _attached) StateHasChanged();
        }

        void IChildHost.Unregister(object child)
        {
            if (child is ToolbarItem item) _items.Remove(item);
            if (ReferenceEquals(child, _events)) _events = null;
        }

        private Task Click(ToolbarItem item) =>
            _events == null ? Task.CompletedTask : Util.Raise(_events.Clicked, new ClickEventArgs { Item = item });

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-toolbar");
            b.AddAttribute(2, "role", "toolbar");
            if (!string.IsNullOrEmpty(Width)) b.AddAttribute(3, "style", $"width:{Util.Size(Width)}");
            b.OpenComponent<CascadingValue<IToolbarHost>>(4);
            b.AddComponentParameter(5, "Value", (IToolbarHost)this);
            b.AddComponentParameter(6, "IsFixed", true);
            b.AddComponentParameter(7, "ChildContent", (RenderFragment)(c =>
            {
                c.AddContent(0, ChildContent);
                c.OpenComponent<Deferred>(1);
                c.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderItems);
                c.CloseComponent();
            }));
            b.CloseComponent();
            b.CloseElement();
        }

        private void RenderItems(RenderTreeBuilder b)
        {
            foreach (var item in _items)
            {
                if (!item.Visible) continue;
                var it = item;
                b.OpenElement(0, "div");
                b.AddAttribute(1, "class", string.Join(" ", new[] { "sf-toolbar-item", item.Align == ItemAlign.Right ? "sf-toolbar-right" : null, item.CssClass }
                    .Where(s => !string.IsNullOrEmpty(s))));
                if (item.Template != null)
                {
                    b.AddAttribute(2, "id", item.Id);
                    b.AddContent(3, item.Template);
                }
                else
                {
                    b.OpenElement(4, "button");
                    b.AddAttribute(5, "type", "button");
                    b.AddAttribute(6, "id", item.Id);
                    b.AddAttribute(7, "class", string.Join(" ", new[] { "sf-toolbar-button", item.PrefixIcon }.Where(s => !string.IsNullOrEmpty(s))));
                    b.AddAttribute(8, "title", item.TooltipText);
                    b.AddAttribute(9, "disabled", item.Disabled);
                    b.AddAttribute(10, "onclick", EventCallback.Factory.Create(this, () => Click(it)));
                    b.AddContent(11, item.Text);
                    b.CloseElement();
                }
                b.CloseElement();
            }
        }
    }

    public class ToolbarItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    /// <summary>One toolbar item; rendered by its SfToolbar. Also the Item of ClickEventArgs.</summary>
    public class ToolbarItem : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IToolbarHost Toolbar { get; set; }

        /// <summary>
        /// Type is never read in this stub. Only the presence of Template decides between a plain
        /// button and custom content. Syncfusion uses Type to render buttons, separators or input
        /// items differently.
        /// </summary>
        [Parameter] public ItemType Type { get; set; }
        [Parameter] public ItemAlign Align { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string Id { get; set; }
        [Parameter] public string PrefixIcon { get; set; }
        [Parameter] public string TooltipText { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public RenderFragment Template { get; set; }

        protected override void OnParametersSet() => _registration.Update(Toolbar, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class ToolbarEvents : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal IToolbarHost Toolbar { get; set; }

        [Parameter] public EventCallback<ClickEventArgs> Clicked { get; set; }

        protected override void OnParametersSet() => _registration.Update(Toolbar, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    internal interface ITabHost : IChildHost
    {
    }

    /// <summary>Tab buttons (from each TabItem's TabHeader) and the selected item's ContentTemplate.</summary>
    public class SfTab : ComponentBase, ITabHost
    {
        private readonly List<TabItem> _items = new();
        private TabEvents _events;
        /// <summary>
        /// Every SfTab here starts on its first tab. This stub has no SelectedItem parameter, which
        /// Syncfusion's SfTab offers for choosing or binding the selected tab.
        /// </summary>
        private int _selected;
        private bool _attached;

        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnInitialized() => _attached = true;

        void IChildHost.Register(object child)
        {
            bool added = false;
            if (child is TabItem item && !_items.Contains(item)) { _items.Add(item); added = true; }
            if (child is TabEvents events && !ReferenceEquals(events, _events)) { _events = events; added = true; }
            if (child is TabHeader) added = true;
            if (added && _attached) StateHasChanged();
        }

        void IChildHost.Unregister(object child)
        {
            if (child is TabItem item) _items.Remove(item);
            if (ReferenceEquals(child, _events)) _events = null;
        }

        private async Task Select(int index)
        {
            if (index == _selected) return;
            _selected = index;
            if (_events != null) await Util.Raise(_events.Selected, new SelectEventArgs { SelectedIndex = index });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-tab");
            b.OpenComponent<CascadingValue<ITabHost>>(2);
            b.AddComponentParameter(3, "Value", (ITabHost)this);
            b.AddComponentParameter(4, "IsFixed", true);
            b.AddComponentParameter(5, "ChildContent", (RenderFragment)(c =>
            {
                c.OpenElement(0, "div");
                c.AddAttribute(1, "class", "sf-tab-header");
                c.AddAttribute(2, "role", "tablist");
                c.AddContent(3, ChildContent);
                c.CloseElement();
                c.OpenComponent<Deferred>(4);
                c.AddComponentParameter(5, "ChildContent", (RenderFragment)RenderTabs);
                c.CloseComponent();
            }));
            b.CloseComponent();
            b.CloseElement();
        }

        private void RenderTabs(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "sf-tab-buttons");
            for (int i = 0; i < _items.Count; i++)
            {
                int index = i;
                b.OpenElement(2, "button");
                b.AddAttribute(3, "type", "button");
                b.AddAttribute(4, "role", "tab");
                b.AddAttribute(5, "class", i == _selected ? "sf-tab-item sf-active" : "sf-tab-item");
                b.AddAttribute(6, "aria-selected", i == _selected ? "true" : "false");
                b.AddAttribute(7, "onclick", EventCallback.Factory.Create(this, () => Select(index)));
                b.AddContent(8, _items[i].HeaderText ?? $"Tab {i + 1}");
                b.CloseElement();
            }
            b.CloseElement();
            if (_selected >= 0 && _selected < _items.Count)
            {
                b.OpenElement(9, "div");
                // Each tab's content is its own, as with separate tab panels.
                b.SetKey(_items[_selected]);
                b.AddAttribute(10, "class", "sf-tab-content");
                b.AddAttribute(11, "role", "tabpanel");
                b.AddContent(12, _items[_selected].ContentTemplate);
                b.CloseElement();
            }
        }
    }

    public class TabItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }

    /// <summary>One tab: its ChildContent holds the TabHeader, its ContentTemplate the page shown when selected.</summary>
    public class TabItem : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal ITabHost Tab { get; set; }
        internal string HeaderText;

        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }

        protected override void OnParametersSet() => _registration.Update(Tab, this);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<TabItem>>(0);
            b.AddComponentParameter(1, "Value", this);
            b.AddComponentParameter(2, "IsFixed", true);
            b.AddComponentParameter(3, "ChildContent", ChildContent);
            b.CloseComponent();
        }

        void IDisposable.Dispose() => _registration.Dispose(this);
    }

    public class TabHeader : ComponentBase
    {
        [CascadingParameter] internal TabItem Item { get; set; }
        [CascadingParameter] internal ITabHost Tab { get; set; }

        [Parameter] public string Text { get; set; }

        protected override void OnParametersSet()
        {
            if (Item == null || Item.HeaderText == Text) return;
            Item.HeaderText = Text;
            Tab?.Register(this);
        }
    }

    public class TabEvents : ComponentBase, IDisposable
    {
        private readonly Registration _registration = new();
        [CascadingParameter] internal ITabHost Tab { get; set; }

        [Parameter] public EventCallback<SelectEventArgs> Selected { get; set; }

        protected override void OnParametersSet() => _registration.Update(Tab, this);
        void IDisposable.Dispose() => _registration.Dispose(this);
    }
}
