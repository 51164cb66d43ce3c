using System;
using Xunit;

/// <summary>The jobs that go through the real NetworkManager to the server's replacement.</summary>
public sealed class ServerJobTests : IDisposable
{
    readonly Harness app = new Harness();

    public void Dispose() => app.Dispose();

    [Fact]
    public void RegisterShowsTheAnswerAndRefusesANameTaken()
    {
        Assert.Equal("", app.Text("texterrorryl"));
        app.Enter("ShowRegister", "nomuserRInput=ana", "contrauserRInput=clave", "correouserRInput=ana@correo.es", "SubmitRegister");
        Assert.Equal("Usuario registrado", app.Text("texterrorryl"));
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
        Assert.Equal("", app.Text("iduser"));

        app.Enter("correouserInput=clave", "SubmitLogin");
        app.Run(2);
        Assert.True(app.Shown("HabitUI") && app.Shown("MenuUI"));
        Assert.False(app.Shown("LoginUI"));
        Assert.Equal("1", app.Text("iduser"));
        Assert.Equal("No Tienes ningun habito registrado", app.Text("resultshabits"));
        Assert.Equal("No Tienes ninguna tarea registrada", app.Text("resultstareas"));
        Assert.Equal("ana", app.Text("nomuserPerfil"));
        Assert.Equal("ana", app.Text("nomuser"));
        Assert.Equal("ana@correo.es", app.Text("correouserPerfil"));
        Assert.Equal(new[] { "---", "---", "---", "0" }, new[] { app.Text("txtNamePlan"), app.Text("textVida"), app.Text("textTamaño"), app.Text("textposplan") });
    }

    [Fact]
    public void AHabitIsAddedListedCompletedGrowingThePlantAndDeleted()
    {
        app.LogIn("ana");
        app.Enter("ShowHabits", "nomhabitInnput=Leer", "SubmitHabit");
        app.Run(1.5);
        Assert.Equal("Leer: No completado", app.Text("resultshabits"));

        app.Enter("SubmitCompletHabit");
        Assert.Equal("Su habito se ha completado", app.Text("texterroragr"));
        app.Run(9);
        Assert.Equal("Leer: Completado", app.Text("resultshabits"));
        Assert.Equal(new[] { "90", "5", "0,5" }, new[] { app.Text("textVida"), app.Text("textTamaño"), app.Text("textposplan") });
        Assert.Equal(0.5f, app.scene.objects["PlantImg"].transform.position.y);
        Assert.Equal(new[] { "90", "5", "0,5" }, new[] { app.Ask("planta/checkPlantVid.php", "iduser=1"), app.Ask("planta/checkPlantTam.php", "iduser=1"), app.Ask("planta/checkPlantPos.php", "iduser=1") });

        app.Enter("DeleteHabit");
        app.Run(1.5);
        Assert.Equal("No Tienes ningun habito registrado", app.Text("resultshabits"));
        app.Enter("DeleteHabit");
        Assert.Equal("No tienes Leer", app.Text("texterroragr"));
    }

    [Fact]
    public void ATaskIsAddedCompletedAndDeleted()
    {
        app.LogIn("ana");
        app.Enter("ShowTareas", "nomtareaInput=Regar", "SubmitTareas");
        app.Run(1.5);
        Assert.Equal("Regar: No completado", app.Text("resultstareas"));
        app.Enter("SubmitCompletTarea");
        Assert.Equal("Su tarea se ha completado", app.Text("texterroragr"));
        app.Run(9);
        Assert.Equal("Regar: Completado", app.Text("resultstareas"));
        Assert.Equal(new[] { "90", "5", "0,5" }, new[] { app.Text("textVida"), app.Text("textTamaño"), app.Text("textposplan") });
        app.Enter("DeleteTarea");
        app.Run(1.5);
        Assert.Equal("No Tienes ninguna tarea registrada", app.Text("resultstareas"));
    }

    [Fact]
    public void GrowthStopsAtItsTop()
    {
        app.LogIn("ana");
        app.Ask("planta/addVid.php", "vidplant=95", "iduser=1");
        app.Ask("planta/addTam.php", "tamplant=48", "iduser=1");
        app.Ask("planta/addPos.php", "posplant=1,3", "iduser=1");
        app.Enter("ActualizarPLanta", "ShowHabits", "nomhabitInnput=Leer", "SubmitHabit", "SubmitCompletHabit");
        app.Run(9);
        Assert.Equal(new[] { "100", "50", "1,5" }, new[] { app.Text("textVida"), app.Text("textTamaño"), app.Text("textposplan") });
    }

    [Fact]
    public void TheProfileNameAndEmailAreEdited()
    {
        app.LogIn("ana");
        app.Enter("ShowPerfil", "EditPerfilName", "nomuserPerfilInput=Ana Gil", "EditName");
        Assert.Equal("Nombre de usuario actualizado", app.Text("texterrorperfil"));
        app.Run(1.5);
        Assert.Equal("Ana Gil", app.Text("nomuserPerfil"));
        Assert.False(app.Shown("nomuserPerfilInput"));
        app.Enter("EditPerfilCorreo", "correoPerfilInput=gil@correo.es", "EditCorreo");
        app.Run(1.5);
        Assert.Equal("Correo actualizado", app.Text("texterrorperfil"));
        Assert.False(app.Shown("correoPerfilInput"));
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
        app.Ask("planta/addPos.php", "posplant=-1,2", "iduser=1");
        app.Enter("ActualizarPLanta");
        app.Run(1.5);
        Assert.Equal("-1,2", app.Text("textposplan"));
        Assert.Equal(-1.2f, app.scene.objects["PlantImg"].transform.position.y);
    }

    [Fact]
    public void AfterLogInThePlantDecaysAndDiesAtZero()
    {
        app.LogIn("ana");
        app.Ask("planta/addVid.php", "vidplant=1", "iduser=1");
        app.Ask("planta/addTam.php", "tamplant=3", "iduser=1");
        app.Ask("planta/addPos.php", "posplant=-2,4", "iduser=1");
        app.Enter("ActualizarPLanta");
        app.Run(31);
        Assert.Equal(new[] { "0", "2", "-2,5" }, new[] { app.Text("textVida"), app.Text("textTamaño"), app.Text("textposplan") });
        Assert.Equal(new[] { "0", "2", "-2,5" }, new[] { app.Ask("planta/checkPlantVid.php", "iduser=1"), app.Ask("planta/checkPlantTam.php", "iduser=1"), app.Ask("planta/checkPlantPos.php", "iduser=1") });
        Assert.False(app.Shown("PlantImg"));
    }
}
