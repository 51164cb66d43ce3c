/*
 * Drives Player.Enter and Player.Screen on a scene with no server, checking typed fields, button
 * presses, their error answers and Salir ending the frame loop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start's own part: typed lines, what it prints, and Salir.</summary>
public class PlayerTests
{
    readonly Harness app = new Harness(conServidor: false);

    [Fact]
    public void TypedLinesFillFieldsPressButtonsAndTheChangesArePrinted()
    {
        var before = Player.Screen(app.scene);
        // Only the first equals sign splits the field name from the text, so the rest, equals sign
        // included, is typed as it stands.
        app.Enter("ShowRegister", "nomuserRInput=ana=gil");
        Assert.Equal("ana=gil", app.Text("nomuserRInput"));
        // Before the press the label held the start's no-connection message; ShowRegister empties
        // it and swaps the two panels, and nothing else on screen changes.
        Assert.Equal(new[] { "texterrorryl: ", "LoginUI hidden", "RegisUI shown" }, Player.Screen(app.scene).Where(s => before[s.Key] != s.Value).Select(s => s.Value));
        Assert.Equal("no input field texterrorryl", Player.Enter(app.scene, "texterrorryl=x"));
        Assert.Equal("no button calls Volar", Player.Enter(app.scene, "Volar"));
        Assert.False(Engine.quitting);
        Assert.Null(Player.Enter(app.scene, "Salir"));
        Assert.True(Engine.quitting);
    }
}
