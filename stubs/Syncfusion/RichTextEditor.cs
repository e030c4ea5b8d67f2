// Stand-in for Syncfusion Blazor (not available here): SfRichTextEditor as a plain HTML <textarea>
// holding its Value (markup as text).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.RichTextEditor
{
    public enum ToolbarCommand
    {
        Bold,
        Italic,
        Underline,
        StrikeThrough,
        FontColor,
        BackgroundColor,
        Separator,
        Undo,
        Redo,
        Formats,
        Alignments,
        Image,
        CreateLink,
        CreateTable,
        SuperScript,
    }

    /// <summary>A toolbar entry of the editor.</summary>
    public class ToolbarItemModel
    {
        public ToolbarCommand Command { get; set; }
    }

    /// <summary>An editor for Value; what is typed is kept in Value (without a render, so a slow
    /// answer never writes an older text over what is being typed).</summary>
    public class SfRichTextEditor : ComponentBase, IHandleEvent
    {
        [Parameter] public string Value { get; set; }

        Task IHandleEvent.HandleEventAsync(EventCallbackWorkItem item, object arg) => item.InvokeAsync(arg);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "textarea");
            b.AddAttribute(1, "class", "sf-richtexteditor");
            b.AddAttribute(2, "value", Value);
            b.AddAttribute(3, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => { Value = e.Value?.ToString(); }));
            b.CloseElement();
        }
    }
}
