// Stand-in for the app's PHP web server, which can't be had here: the calls that NetworkManager makes, under any
// folder, with the users, their habits, tasks, profile and plant kept in memory. Every answer is computed from what
// is stored, as plain text. Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

Server.Build(args).Run();

public static class Server
{
    /// <summary>A user's values under the form keys that set them; the plant's start as not set, its position at 0.</summary>
    class User
    {
        public readonly Dictionary<string, string> datos = new Dictionary<string, string> { ["nomplant"] = "---", ["vidplant"] = "---", ["tamplant"] = "---", ["posplant"] = "0" };
        public readonly Dictionary<string, List<(string nombre, string estado)>> listas = new Dictionary<string, List<(string, string)>> { ["habitos"] = new(), ["tareas"] = new() };
    }

    /// <summary>The calls that answer one of the user's values.</summary>
    static readonly Dictionary<string, string> lecturas = new Dictionary<string, string>
    {
        ["perfil/checkNameUser.php"] = "usuario",
        ["perfil/checkCorreoUser.php"] = "email",
        ["planta/checkPlantName.php"] = "nomplant",
        ["planta/checkPlantVid.php"] = "vidplant",
        ["planta/checkPlantTam.php"] = "tamplant",
        ["planta/checkPlantPos.php"] = "posplant",
    };

    /// <summary>The calls that store the value sent under a form key as one of the user's values.</summary>
    static readonly Dictionary<string, (string clave, string dato, string respuesta)> escrituras = new Dictionary<string, (string, string, string)>
    {
        ["perfil/editNameUser.php"] = ("nomuser", "usuario", "Nombre de usuario actualizado"),
        ["perfil/editCorreoUser.php"] = ("correo", "email", "Correo actualizado"),
        ["planta/editPlant.php"] = ("nomplant", "nomplant", "Nombre de la planta actualizado"),
        ["planta/addVid.php"] = ("vidplant", "vidplant", "Vida actualizada"),
        ["planta/addTam.php"] = ("tamplant", "tamplant", "Tamaño actualizado"),
        ["planta/addPos.php"] = ("posplant", "posplant", "Posicion actualizada"),
    };

    /// <summary>The calls on the user's habits and tasks, and what each does.</summary>
    static readonly Dictionary<string, string> acciones = new Dictionary<string, string>
    {
        ["habitos/checkHabits.php"] = "check",
        ["habitos/createHabit.php"] = "create",
        ["habitos/completHabits.php"] = "complet",
        ["habitos/deleteHabits.php"] = "delete",
        ["tareas/checkTareas.php"] = "check",
        ["tareas/createTarea.php"] = "create",
        ["tareas/completTareas.php"] = "complet",
        ["tareas/deleteTareas.php"] = "delete",
    };

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        var app = builder.Build();
        var users = new List<User>();
        app.MapGet("/", () => "Servidor activo");
        app.MapPost("/{carpeta}/{seccion}/{archivo}", async (string seccion, string archivo, HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            lock (users)
            {
                var respuesta = Answer(users, seccion, archivo, key => form[key].ToString());
                return respuesta == null ? Results.NotFound() : Results.Text(respuesta);
            }
        });
        return app;
    }

    /// <summary>The answer to a call, or null where there is no such call.</summary>
    static string Answer(List<User> users, string seccion, string archivo, Func<string, string> form)
    {
        var llamada = seccion + "/" + archivo;
        switch (llamada)
        {
            case "registro/createUser.php":
                if (form("usuario") == "" || form("contraseña") == "" || form("email") == "")
                {
                    return "Faltan datos del usuario";
                }
                if (users.Any(u => u.datos["usuario"] == form("usuario")))
                {
                    return "El usuario " + form("usuario") + " ya existe";
                }
                var nuevo = new User();
                nuevo.datos["id"] = (users.Count + 1).ToString();
                nuevo.datos["usuario"] = form("usuario");
                nuevo.datos["contraseña"] = form("contraseña");
                nuevo.datos["email"] = form("email");
                users.Add(nuevo);
                return "Usuario registrado";
            case "login/checkUser.php":
                return users.Any(u => u.datos["usuario"] == form("usuariol") && u.datos["contraseña"] == form("contraseñal"))
                    ? "Bienvenido a EcoHabitos" : "Usuario o contraseña incorrectos";
            case "login/idUser.php":
                return users.FirstOrDefault(u => u.datos["usuario"] == form("usuariol"))?.datos["id"] ?? "Usuario no encontrado";
        }
        if (!acciones.TryGetValue(llamada, out var accion) && !lecturas.ContainsKey(llamada) && !escrituras.ContainsKey(llamada))
        {
            return null;
        }
        var user = users.FirstOrDefault(u => u.datos["id"] == form("iduser"));
        if (user == null)
        {
            return "Usuario no encontrado";
        }
        if (lecturas.TryGetValue(llamada, out var dato))
        {
            return user.datos[dato];
        }
        if (escrituras.TryGetValue(llamada, out var escritura))
        {
            user.datos[escritura.dato] = form(escritura.clave);
            return escritura.respuesta;
        }
        // habitos/ and tareas/: the same calls, on the habit or task named under nomhabit or nomtarea.
        var lista = user.listas[seccion];
        var habito = seccion == "habitos";
        var nombre = form(habito ? "nomhabit" : "nomtarea");
        var i = lista.FindIndex(e => e.nombre == nombre);
        switch (accion)
        {
            case "check":
                return lista.Count == 0 ? (habito ? "No Tienes ningun habito registrado" : "No Tienes ninguna tarea registrada")
                    : string.Join("\n", lista.Select(e => e.nombre + ": " + e.estado));
            case "create":
                if (i >= 0)
                {
                    return "Ya tienes " + nombre;
                }
                lista.Add((nombre, form("complet")));
                return "Se ha agregado " + nombre;
        }
        if (i < 0)
        {
            return "No tienes " + nombre;
        }
        if (accion == "complet")
        {
            lista[i] = (nombre, form("complet"));
            return habito ? "Su habito se ha completado" : "Su tarea se ha completado";
        }
        lista.RemoveAt(i);
        return "Se ha eliminado " + nombre;
    }
}
