using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

// The engine is one per process, as Unity's is: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The scene, run as the player runs it, against the server's replacement on 127.0.0.1 or an address where
/// nothing answers.</summary>
public sealed class Harness : IDisposable
{
    readonly WebApplication server;
    readonly string address = "http://127.0.0.1:9/";
    public readonly Scene scene;

    public Harness(bool conServidor = true)
    {
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("es-ES");
        if (conServidor)
        {
            server = Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
            server.Start();
            address = server.Urls.First() + "/";
        }
        scene = new Scene(address);
        Run(0.1);
    }

    /// <summary>Frames of a tenth of a game second.</summary>
    public void Run(double seconds)
    {
        for (var frame = 0; frame < Math.Round(seconds * 10); frame++)
        {
            Engine.Frame(0.1);
        }
    }

    /// <summary>Typed lines, as the player takes them, two frames each: a call checks the connection, then sends.</summary>
    public void Enter(params string[] lines)
    {
        foreach (var line in lines)
        {
            Assert.Null(Player.Enter(scene, line));
            Run(0.2);
        }
    }

    public string Text(string name) => scene.components[name] is Text label ? label.text : ((InputField)scene.components[name]).text;

    public void Set(string name, string text)
    {
        if (scene.components[name] is Text label)
        {
            label.text = text;
        }
        else
        {
            ((InputField)scene.components[name]).text = text;
        }
    }

    public bool Shown(string name) => scene.objects[name].activeSelf;

    /// <summary>Registers the user with the password clave and logs in, past the start of the plant's decay.</summary>
    public void LogIn(string usuario)
    {
        Enter("ShowRegister", "nomuserRInput=" + usuario, "contrauserRInput=clave", "correouserRInput=" + usuario + "@correo.es", "SubmitRegister",
            "ShowLogin", "nomuserInput=" + usuario, "correouserInput=clave", "SubmitLogin");
        Run(3.5);
    }

    /// <summary>A call made to the server directly, for the first user, with key=value fields.</summary>
    public string Ask(string llamada, params string[] campos)
    {
        var form = new WWWForm();
        form.AddField("iduser", "1");
        foreach (var campo in campos)
        {
            form.AddField(campo.Split('=')[0], campo.Split('=')[1]);
        }
        return UnityWebRequest.Post(address + "ecohabitos/" + llamada, form).SendWebRequest().downloadHandler.text;
    }

    /// <summary>The plant's vida, tamaño and position as the screen shows them, or as the server stores them.</summary>
    public string[] Plant(bool stored = false)
    {
        return stored ? new[] { "Vid", "Tam", "Pos" }.Select(dato => Ask("planta/checkPlant" + dato + ".php")).ToArray()
            : new[] { Text("textVida"), Text("textTamaño"), Text("textposplan") };
    }

    /// <summary>Stores the plant's vida, tamaño and position on the server and shows them.</summary>
    public void SetPlant(string vida, string tamaño, string posicion)
    {
        Ask("planta/addVid.php", "vidplant=" + vida);
        Ask("planta/addTam.php", "tamplant=" + tamaño);
        Ask("planta/addPos.php", "posplant=" + posicion);
        Enter("ActualizarPLanta");
    }

    public void Dispose()
    {
        server?.StopAsync().Wait();
    }
}
