/*
 * Checks the screen jobs that work without a server: which panels each button shows, what
 * ShowLogin clears, how the edit modes show and hide their editors, and the checks that refuse
 * empty fields. Each test gets a new scene from a Harness pointed at an address where nothing
 * answers. A request that did go out would fail and show the no-connection message, so a different
 * message proves that nothing was sent.
 */
using System.Linq;
using Xunit;

/// <summary>The jobs that need no server: screens, edit modes and the empty-field checks.</summary>
public class ScreenTests
{
    readonly Harness app = new Harness(conServidor: false);

    /// <summary>
    /// The panels that AssertShown compares; any other object's state is left to the individual
    /// asserts.
    /// </summary>
    static readonly string[] panels = { "MenuUI", "LoginUI", "RegisUI", "HabitUI", "TareaUI", "PlantaUI", "PerfilUI", "SalirUI" };

    void AssertShown(params string[] shown)
    {
        // Both sides are sorted, so the order of the panels doesn't matter, and an extra panel
        // fails the assert just as a missing one does.
        Assert.Equal(shown.OrderBy(p => p), panels.Where(app.Shown).OrderBy(p => p));
    }

    [Fact]
    public void EachScreenShowsItsPanelAndTheMenuWhenSignedIn()
    {
        // The scene's constructor ends with ShowLogin, so only the login panel is up at the start.
        AssertShown("LoginUI");
        app.Enter("ShowRegister");
        AssertShown("RegisUI");
        app.Enter("ShowHabits");
        AssertShown("MenuUI", "HabitUI");
        Assert.True(app.Shown("errorTextAgr"));
        app.Enter("ShowTareas");
        AssertShown("MenuUI", "TareaUI");
        app.Enter("ShowPlanta");
        AssertShown("MenuUI", "PlantaUI");
        Assert.True(app.Shown("PlantImg"));
        Assert.True(app.Shown("errortextplant"));
        app.Enter("ShowPerfil");
        AssertShown("MenuUI", "PerfilUI");
        Assert.True(app.Shown("errorTextperfil"));
        // The exit dialog keeps the profile panel behind it but hides the menu; HideSalir brings
        // the menu back.
        app.Enter("ShowSalir");
        AssertShown("PerfilUI", "SalirUI");
        Assert.True(app.Shown("errorTextRyL"));
        app.Enter("HideSalir");
        AssertShown("MenuUI", "PerfilUI");
    }

    [Fact]
    public void ShowLoginClearsWhatOneUserLeftOnScreen()
    {
        // Every Text and InputField except the two status labels, whose texts the scene sets once
        // and ShowLogin must keep.
        var cleared = app.scene.components.Keys.Except(new[] { "completed", "nocompleted" }).ToArray();
        // Both edit modes are opened first, so that ShowLogin has editors to hide.
        app.Enter("ShowPerfil", "EditPerfilName", "ShowPlanta", "EditPlant");
        foreach (var name in cleared)
        {
            app.Set(name, "x");
        }
        app.Enter("ShowLogin");
        Assert.All(cleared, name => Assert.Equal("", app.Text(name)));
        Assert.DoesNotContain(new[] { "guardarPlantBtn", "InputNamePlanta", "guardarUsernameBtn", "InputNamePerfil", "cancelarPerfilBtn" }, app.Shown);
        Assert.Equal("No completado", app.Text("nocompleted"));
    }

    [Fact]
    public void EditModesShowOneEditorAtATime()
    {
        app.Enter("ShowPlanta", "EditPlant");
        Assert.True(app.Shown("InputNamePlanta") && app.Shown("guardarPlantBtn") && app.Shown("cancelarPlantBtn"));
        app.Enter("nomPlantInput=Rosa", "CancelarPlant");
        Assert.False(app.Shown("InputNamePlanta") || app.Shown("guardarPlantBtn") || app.Shown("cancelarPlantBtn"));
        // Cancelling the plant edit hides its editor but keeps what was typed; cancelling the
        // profile edit below empties the field.
        Assert.Equal("Rosa", app.Text("nomPlantInput"));

        app.Enter("ShowPerfil", "EditPerfilName");
        Assert.True(app.Shown("InputNamePerfil") && app.Shown("guardarUsernameBtn") && app.Shown("cancelarPerfilBtn"));
        app.Enter("EditPerfilCorreo");
        Assert.True(app.Shown("InputCorreoPerfil") && app.Shown("guardarCorreoBtn"));
        Assert.False(app.Shown("InputNamePerfil") || app.Shown("guardarUsernameBtn"));
        app.Enter("correoPerfilInput=a@b.es", "cancelarPerfil");
        Assert.False(app.Shown("InputCorreoPerfil") || app.Shown("guardarCorreoBtn") || app.Shown("cancelarPerfilBtn"));
        Assert.Equal("", app.Text("correoPerfilInput"));
    }

    [Fact]
    public void AnEmptyFieldIsRefusedAndNothingIsSent()
    {
        // Anything sent here would meet no server and say so.
        app.Enter("ShowLogin", "nomuserRInput=ana", "contrauserRInput=clave", "SubmitRegister");
        // Player.Enter presses a button whether or not its panel is shown; the email was never
        // typed, so the register check stops before any request.
        Assert.Equal("LLena todos los campos", app.Text("texterrorryl"));
        app.Enter("nomuserInput=ana", "SubmitLogin");
        Assert.Equal("LLena todos los campos", app.Text("texterrorryl"));
        foreach (var button in new[] { "SubmitHabit", "SubmitCompletHabit", "DeleteHabit", "SubmitTareas", "SubmitCompletTarea", "DeleteTarea" })
        {
            // Cleared before each press so that a message left by the previous button can't pass
            // the check.
            app.Set("texterroragr", "");
            app.Enter(button);
            Assert.Equal("LLena todos los campos", app.Text("texterroragr"));
        }
        foreach (var button in new[] { "EditName", "EditCorreo" })
        {
            app.Set("texterrorperfil", "");
            app.Enter(button);
            Assert.Equal("LLena el campo seleccionado", app.Text("texterrorperfil"));
        }
        app.Enter("EditNomPlant");
        Assert.Equal("LLena el campo seleccionado", app.Text("texterrorplant"));
    }

    [Fact]
    public void WithNoServerTheStartAndEachCallSayThereIsNoConnection()
    {
        // The start's connection check, run within the Harness's first tenth of a second, already
        // failed.
        Assert.Equal("No tienes conexion a internet", app.Text("texterrorryl"));
        Assert.True(app.Shown("LoginUI"));
        // Emptied so that the message below can only come from this login.
        app.Set("texterrorryl", "");
        app.Enter("nomuserInput=ana", "correouserInput=clave", "SubmitLogin");
        Assert.Equal("No tienes conexion a internet", app.Text("texterrorryl"));
        Assert.True(app.Shown("LoginUI"));
    }
}
