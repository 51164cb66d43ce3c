/*
 * Runs the real scene against the in-memory server on a free local port, typing and pressing as a
 * user would and checking the labels, panels and stored values that the server's answers produce.
 * Most tests start with Harness.LogIn, so the only user has id 1 and Harness.Ask reaches that
 * user's data directly. Harness.Run gives coroutines that wait game seconds time to finish before
 * an assert.
 */
using System;
using System.Globalization;
using Xunit;

/// <summary>The jobs that go through the real NetworkManager to the server's replacement.</summary>
public sealed class ServerJobTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test has its own server and scene, and
    /// Dispose stops that server.
    /// </summary>
    readonly Harness app = new Harness();

    public void Dispose() => app.Dispose();

    [Fact]
    public void RegisterShowsTheAnswerAndRefusesANameTaken()
    {
        app.Enter("ShowRegister", "nomuserRInput=ana", "contrauserRInput=clave", "correouserRInput=ana@correo.es", "SubmitRegister");
        Assert.Equal("Usuario registrado", app.Text("texterrorryl"));
        // The same fields are sent again, so the server finds the name already taken.
        app.Enter("SubmitRegister");
        Assert.Equal("El usuario ana ya existe", app.Text("texterrorryl"));
    }

    [Fact]
    public void LogInOpensTheHabitsScreenAndFillsEveryList()
    {
        app.LogIn("ana");
        app.Enter("ShowLogin", "nomuserInput=ana", "correouserInput=otra", "SubmitLogin");
        Assert.Equal("Usuario o contraseña incorrectos", app.Text("texterrorryl"));
        Assert.True(app.Shown("LoginUI"));
        // A failed login leaves the id label empty.
        Assert.Equal("", app.Text("iduser"));

        app.Enter("correouserInput=clave", "SubmitLogin");
        app.Run(2);
        Assert.True(app.Shown("HabitUI") && app.Shown("MenuUI"));
        Assert.False(app.Shown("LoginUI"));
        // The first user registered on the server gets id 1.
        Assert.Equal("1", app.Text("iduser"));
        Assert.Equal("No Tienes ningun habito registrado", app.Text("resultshabits"));
        Assert.Equal("No Tienes ninguna tarea registrada", app.Text("resultstareas"));
        Assert.Equal(new[] { "ana", "ana", "ana@correo.es" }, new[] { app.Text("nomuser"), app.Text("nomuserPerfil"), app.Text("correouserPerfil") });
        Assert.Equal("---", app.Text("txtNamePlan"));
        // A new user's plant as the server creates it: not set, not set, position 0.
        Assert.Equal(new[] { "---", "---", "0" }, app.Plant());
    }

    [Theory]
    [InlineData("ShowHabits", "nomhabitInnput", "SubmitHabit", "SubmitCompletHabit", "DeleteHabit", "resultshabits", "Su habito se ha completado")]
    [InlineData("ShowTareas", "nomtareaInput", "SubmitTareas", "SubmitCompletTarea", "DeleteTarea", "resultstareas", "Su tarea se ha completado")]
    public void OneIsAddedListedCompletedGrowingThePlantAndDeleted(string show, string input, string add, string complete, string delete, string list, string completed)
    {
        app.LogIn("ana");
        // The list's text for no entries, which the delete must bring back.
        var empty = app.Text(list);
        app.Enter(show, input + "=Leer", add);
        app.Run(1.5);
        Assert.Equal("Leer: No completado", app.Text(list));

        // On a device whose culture writes decimals with a dot, the plant grows by the same steps.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        app.Enter(complete);
        Assert.Equal(completed, app.Text("texterroragr"));
        app.Run(9);
        Assert.Equal("Leer: Completado", app.Text(list));
        // The comma stays in the expected text although the culture was switched to en-US just
        // above.
        Assert.Equal(new[] { "90", "5", "0,5" }, app.Plant());
        Assert.Equal(new[] { "90", "5", "0,5" }, app.Plant(stored: true));
        // The image's height follows the stored position.
        Assert.Equal(0.5f, app.scene.objects["PlantImg"].transform.position.y);

        app.Enter(delete);
        app.Run(1.5);
        Assert.Equal(empty, app.Text(list));
        app.Enter(delete);
        // The entry is already gone, so the server answers that there is none of that name.
        Assert.Equal("No tienes Leer", app.Text("texterroragr"));
    }

    [Fact]
    public void GrowthStopsAtItsTop()
    {
        app.LogIn("ana");
        // Set just below the tops that the assert expects: 100, 50 and 1,5.
        app.SetPlant("95", "48", "1,3");
        app.Enter("nomhabitInnput=Leer", "SubmitHabit", "SubmitCompletHabit");
        app.Run(9);
        Assert.Equal(new[] { "100", "50", "1,5" }, app.Plant(stored: true));
    }

    [Fact]
    public void TheProfileNameAndEmailAreEdited()
    {
        app.LogIn("ana");
        app.Enter("ShowPerfil", "EditPerfilName", "nomuserPerfilInput=Ana Gil", "EditName");
        Assert.Equal("Nombre de usuario actualizado", app.Text("texterrorperfil"));
        app.Enter("EditPerfilCorreo", "correoPerfilInput=gil@correo.es", "EditCorreo");
        app.Run(1.5);
        Assert.Equal("Correo actualizado", app.Text("texterrorperfil"));
        Assert.False(app.Shown("nomuserPerfilInput") || app.Shown("correoPerfilInput"));
        // Blanked so that only ActualizarPerfil, reading back from the server, can fill them
        // again.
        app.Set("nomuserPerfil", "");
        app.Set("correouserPerfil", "");
        app.Enter("ActualizarPerfil");
        Assert.Equal(new[] { "Ana Gil", "gil@correo.es" }, new[] { app.Text("nomuserPerfil"), app.Text("correouserPerfil") });
    }

    [Fact]
    public void ThePlantIsRenamedAndItsImageFollowsItsPosition()
    {
        app.LogIn("ana");
        app.Enter("ShowPlanta", "EditPlant", "nomPlantInput=Rosa", "EditNomPlant");
        app.Run(1.5);
        Assert.Equal("Rosa", app.Text("txtNamePlan"));
        Assert.False(app.Shown("nomPlantInput"));
        app.SetPlant("50", "20", "-1,2");
        app.Run(1.5);
        Assert.Equal(new[] { "50", "20", "-1,2" }, app.Plant());
        // A negative position moves the image down by that amount.
        Assert.Equal(-1.2f, app.scene.objects["PlantImg"].transform.position.y);
    }

    [Fact]
    public void AfterLogInThePlantDecaysAndDiesAtZero()
    {
        app.LogIn("ana");
        app.SetPlant("1", "3", "-2,4");
        app.Run(31);
        // Within 31 seconds vida reaches 0 while tamaño drops by one and the position by 0,1; at
        // vida 0 the image is hidden.
        Assert.Equal(new[] { "0", "2", "-2,5" }, app.Plant());
        Assert.Equal(new[] { "0", "2", "-2,5" }, app.Plant(stored: true));
        Assert.False(app.Shown("PlantImg"));

        // A position that can't be read counts as 0, on a dot-decimal device too, and the decay goes on.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        // An unreadable position label, which the decay takes as 0.
        app.Set("textposplan", "---");
        app.Run(52);
        // From that 0 the position goes to -0,2, then to -0,4 after 52 more seconds.
        Assert.Equal("-0,2", app.Plant(stored: true)[2]);
        app.Run(52);
        Assert.Equal("-0,4", app.Plant(stored: true)[2]);
        Assert.Equal(-0.4f, app.scene.objects["PlantImg"].transform.position.y);

        // After log-out the decay stores nothing more for the user who left.
        app.Ask("planta/addVid.php", "vidplant=50");
        app.Ask("planta/addTam.php", "tamplant=20");
        // ShowLogin logs the user out; after 80 seconds the values set directly on the server, and
        // the last position, are unchanged.
        app.Enter("ShowLogin");
        app.Run(80);
        Assert.Equal(new[] { "50", "20", "-0,4" }, app.Plant(stored: true));
    }
}
