/*
 * Calls the library's contextMenu.js, served under _content and the assembly name, to measure an
 * element by id and to read the browser's size. The import starts on the first call, and both
 * methods await that same cached task.
 */
using Microsoft.JSInterop;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public class ContextMenuService(IJSRuntime jsRuntime) : IContextMenuService
{
    private readonly Lazy<Task<IJSObjectReference>> _moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>("import", $"./_content/{typeof(ContextMenuService).Assembly.GetName().Name}/contextMenu.js").AsTask());
    /// <summary>
    /// Assigned from outside; ContextMenu reads it on every show and hide.
    /// </summary>
    public ContextMenuContainer Container { get; set; }

    public async Task<ContextMenu.BoundingClientRect> GetBoundingClientRect(string elementId)
    {
        var module = await _moduleTask.Value;
        return await module.InvokeAsync<ContextMenu.BoundingClientRect>("getBoundingClientRect", elementId);
    }

    public async Task<BrowserDimension> GetDimensions()
    {
        var module = await _moduleTask.Value;
        return await module.InvokeAsync<BrowserDimension>("getDimensions");
    }
}

public class BrowserDimension
{
    public int Width { get; set; } = 0;
    public int Height { get; set; } = 0;
}
