/*
 * Checks DomHelper against a mocked domHelper.js module: the element goes to getObjectReference,
 * that returned reference reaches getContent and setContent, and getContent's mocked result is
 * returned.
 */
using Microsoft.AspNetCore.Components;
using com.evrivo.lib.BlazorComponents.JsInterop;

namespace Tests;

public class DomHelperTests : BunitContext
{
    [Fact]
    public async Task ReadsAndReplacesAnElementsContent()
    {
        // This path must equal the one DomHelper builds from its assembly name.
        var module = JSInterop.SetupModule("./_content/com.evrivo.lib.BlazorComponents/domHelper.js");
        // Makes getObjectReference return a mock object, so the later calls can check it by
        // identity.
        module.SetupModule(invocation => invocation.Identifier == "getObjectReference");
        module.Setup<string>("getContent", _ => true).SetResult("old");
        module.SetupVoid("setContent", _ => true).SetVoidResult();
        var element = new ElementReference("element");
        // Disposing at test end also disposes the imported module.
        await using var domHelper = new DomHelper(JSInterop.JSRuntime);

        var target = await domHelper.GetIJSObjectReference(element);
        var content = await domHelper.GetContentElementReference(target);
        await domHelper.SetContentElementReference(target, "new");

        Assert.Equal("old", content);
        Assert.Equal(element, module.VerifyInvoke("getObjectReference").Arguments[0]);
        Assert.Same(target, module.VerifyInvoke("getContent").Arguments[0]);
        Assert.Equal(new object[] { target, "new" }, module.VerifyInvoke("setContent").Arguments);
    }
}
