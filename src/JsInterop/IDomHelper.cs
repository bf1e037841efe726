/*
 * Declares asynchronous JS interop calls: GetIJSObjectReference turns an ElementReference into the
 * IJSObjectReference that the content getter and setter take, plus DisposeAsync.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace com.evrivo.lib.BlazorComponents.JsInterop;

public interface IDomHelper
{

    ValueTask DisposeAsync();

    ValueTask<string> GetContentElementReference(IJSObjectReference target);

    ValueTask<IJSObjectReference> GetIJSObjectReference(ElementReference target);

    ValueTask SetContentElementReference(IJSObjectReference target, string content);
    
}
