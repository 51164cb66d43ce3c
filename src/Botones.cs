/*
 * Handles the button presses of the app's login, register, habit, task, plant and profile screens
 * by checking input fields and handing their text to a NetworkManager. Each submit handler follows
 * the same order: it checks that the needed InputField is not empty, otherwise writes a prompt
 * into the screen's message label and stops; it then writes "Procesando....." and calls the
 * matching NetworkManager method. Most calls also pass iduser.text, so the user id comes from
 * whatever that label shows. The refresh methods skip the checks and only pass the id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Botones : MonoBehaviour
{


    [SerializeField] Text iduser;
    [SerializeField] Text nomuser;
    [SerializeField] Text completed;
    [SerializeField] Text nocompleted;

    [SerializeField] Text texterrorryl;
    [SerializeField] Text texterroragr;
    [SerializeField] Text texterrorplant;
    [SerializeField] Text texterrorperfil;

    [SerializeField] InputField nomuserPerfilInput;
    [SerializeField] InputField correoPerfilInput;

    [SerializeField] InputField nomuserInput;
    [SerializeField] InputField correouserInput;

    [SerializeField] InputField nomuserRInput;
    [SerializeField] InputField contrauserRInput;
    [SerializeField] InputField correouserRInput;

    [SerializeField] InputField nomhabitInnput;

    [SerializeField] InputField nomtareaInput;

    [SerializeField] InputField nomPlantInput;

    /// <summary>
    /// Set once in Awake and used by every handler, so a NetworkManager must already exist in the
    /// scene when this component wakes; otherwise the field stays null.
    /// </summary>
    private NetworkManager networkManager;

    private void Awake() {
        networkManager = FindObjectOfType<NetworkManager>();
     }

    public void SubmitRegister()
    {
        // Only exact empty strings are rejected; a field holding just spaces passes and is sent as
        // is.
        if (nomuserRInput.text == "" || contrauserRInput.text == "" || correouserRInput.text == "")
        {
            texterrorryl.text = "LLena todos los campos";
            return;
        }
        // The status is written before the request and is never cleared by this class.
        texterrorryl.text = "Procesando.....";
        networkManager.CreateUser(nomuserRInput.text, contrauserRInput.text, correouserRInput.text);
    }

    public void SubmitLogin()
    {

        // Login reports into the same texterrorryl label as registration.
        if (nomuserInput.text == "" || correouserInput.text == "")
        {
            texterrorryl.text = "LLena todos los campos";
            return;
        }
        texterrorryl.text = "Procesando.....";

        networkManager.CheckUser(nomuserInput.text, correouserInput.text);
    }


    public void ActualizarHabits()
    {
        // No check here: an empty iduser label sends an empty id.
        networkManager.CheckHabits(iduser.text);
    }

    public void SubmitHabit()
    {
        if (nomhabitInnput.text == "")
        {
            texterroragr.text = "LLena todos los campos";
            return;
        }
        texterroragr.text = "Procesando.....";
        // The status value sent is the text shown by the nocompleted label. SubmitCompletHabit
        // sends completed.text instead, so editing those labels changes what is stored.
        networkManager.CreateHabit(nomhabitInnput.text, nocompleted.text, iduser.text);
    }

    public void SubmitCompletHabit()
    {
        // Completing and deleting use the same nomhabitInnput field and texterroragr label as
        // creating.
        if (nomhabitInnput.text == "")
        {
            texterroragr.text = "LLena todos los campos";
            return;
        }
        texterroragr.text = "Procesando.....";
        networkManager.CompletHabit(nomhabitInnput.text, completed.text, iduser.text);
    }

    public void DeleteHabit()
    {
        if (nomhabitInnput.text == "")
        {
            texterroragr.text = "LLena todos los campos";
            return;
        }
        texterroragr.text = "Procesando.....";
        networkManager.DeleteHabit(nomhabitInnput.text, iduser.text);
    }



    /// <summary>
    /// Task handlers mirror the habit ones and also report into texterroragr.
    /// </summary>
    public void ActualizarTareas()
    {
        networkManager.CheckTareas(iduser.text);
    }

    public void SubmitTareas()
    {
        if (nomtareaInput.text == "")
        {
            texterroragr.text = "LLena todos los campos";
            return;
        }
        texterroragr.text = "Procesando.....";
        networkManager.CreateTarea(nomtareaInput.text, nocompleted.text, iduser.text);
    }

    public void SubmitCompletTarea()
    {
        if (nomtareaInput.text == "")
        {
            texterroragr.text = "LLena todos los campos";
            return;
        }
        texterroragr.text = "Procesando.....";
        networkManager.CompletTarea(nomtareaInput.text, completed.text, iduser.text);
    }

    public void DeleteTarea()
    {
        if (nomtareaInput.text == "")
        {
            texterroragr.text = "LLena todos los campos";
            return;
        }
        texterroragr.text = "Procesando.....";
        networkManager.DeleteTarea(nomtareaInput.text, iduser.text);
    }


    /// <summary>
    /// Profile edits report into texterrorperfil, and each checks only its own field.
    /// </summary>
    public void EditName()
    {
        if (nomuserPerfilInput.text == "")
        {
            texterrorperfil.text = "LLena el campo seleccionado";
            return;
        }
        texterrorperfil.text = "Procesando.....";
        networkManager.EditName(nomuserPerfilInput.text, iduser.text);
    }

    public void EditCorreo()
    {
        if (correoPerfilInput.text == "")
        {
            texterrorperfil.text = "LLena el campo seleccionado";
            return;
        }
        texterrorperfil.text = "Procesando.....";
        networkManager.EditCorreo(correoPerfilInput.text, iduser.text);
    }

    public void ActualizarPLanta()
    {
        // Four separate lookups are made one after another with the same id.
        networkManager.CheckNamePlant(iduser.text);
        networkManager.CheckvidPlant(iduser.text);
        networkManager.ChecktamPlant(iduser.text);
        networkManager.CheckposPlant(iduser.text);
    }

    public void EditNomPlant()
    {
        if (nomPlantInput.text == "")
        {
            texterrorplant.text = "LLena el campo seleccionado";
            return;
        }
        texterrorplant.text = "Procesando.....";
        networkManager.EditNomPlant(nomPlantInput.text, iduser.text);
    }

    public void Salir()
    {
        // Application.Quit does nothing while running inside the Unity editor.
        Application.Quit();
    }


    public void ActualizarPerfil()
    {
        // Two lookups, both keyed on iduser.text.
        networkManager.CheckCorreo(iduser.text);
        networkManager.CheckNamePerf(iduser.text);
    }
    

}
