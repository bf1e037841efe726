/*
 * Wraps a JavaScript module, imported once on first use, to turn a rendered element into an object
 * reference and to read or replace that element's content. Every method awaits the same import
 * before calling in, and the content methods take the reference GetIJSObjectReference returned.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace com.evrivo.lib.BlazorComponents.JsInterop;

public class DomHelper(IJSRuntime jsRuntime) : IDomHelper, IAsyncDisposable
{
    /// <summary>
    /// Lazy makes concurrent first calls share one import; the path follows the assembly name under
    /// _content.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> _moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>("import", $"./_content/{typeof(DomHelper).Assembly.GetName().Name}/domHelper.js").AsTask());

    public async ValueTask<IJSObjectReference> GetIJSObjectReference(ElementReference target)
    {
        var module = await _moduleTask.Value;
        return await module.InvokeAsync<IJSObjectReference>("getObjectReference", target);
    }

    public async ValueTask<string> GetContentElementReference(IJSObjectReference target)
    {
        var module = await _moduleTask.Value;
        return await module.InvokeAsync<string>("getContent", target);
    }

    public async ValueTask SetContentElementReference(IJSObjectReference target, string content)
    {
        var module = await _moduleTask.Value;
        await module.InvokeVoidAsync("setContent", target, content);
    }

    public async ValueTask DisposeAsync()
    {
        // Skips disposal when no method ever triggered the import.
        if (_moduleTask.IsValueCreated)
        {
            var module = await _moduleTask.Value;
            await module.DisposeAsync();
        }
    }
}
