/*
 * Switches the app between its screens by turning panel GameObjects on and off and clearing the
 * text fields that belong to each screen. Every Show method sets the main panels so that only its
 * own panel is visible. On most screens exactly one of the four error containers is visible and
 * the others are hidden. ShowLogin does a full reset of every referenced label and input, while
 * the other Show methods clear only their own screen's message and input. The smaller methods turn
 * the plant-name and profile edit controls and the quit dialog on and off without changing
 * screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MostrarOcultar : MonoBehaviour
{

    [SerializeField] Text texterrorryl;
    [SerializeField] Text texterroragr;
    [SerializeField] Text texterrorplant;
    [SerializeField] Text texterrorperfil;

    [SerializeField] Text iduser;
    [SerializeField] Text nomuser;
    [SerializeField] Text resultshabits;
    [SerializeField] Text resultstareas;

    [SerializeField] Text textposplan;
    [SerializeField] Text textVida;
    [SerializeField] Text textTamaño;
    [SerializeField] Text txtNamePlan;

    [SerializeField] Text nomuserPerfil;
    [SerializeField] Text correouserPerfil;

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

    [SerializeField] GameObject guardarPlantBtn;
    [SerializeField] GameObject cancelarPlantBtn;

    [SerializeField] GameObject guardarUsernameBtn;
    [SerializeField] GameObject guardarCorreoBtn;
    [SerializeField] GameObject cancelarPerfilBtn;

    /// <summary>
    /// Panels, edit inputs and four error containers; the Show methods keep one error container
    /// active per screen.
    /// </summary>
    [SerializeField] GameObject MenuUI,
        LoginUI, RegisUI,
        HabitUI, TareaUI,
        PlantImg, PlantaUI, InputNamePlanta,
        PerfilUI, InputNamePerfil, InputCorreoPerfil, SalirUI,

        errorTextRyL, errorTextAgr, errortextplant, errorTextperfil;


    /// <summary>
    /// Clears every Text and InputField referenced here, including the user id and all loaded
    /// results. This returns the UI to a logged-out state.
    /// </summary>
    public void ShowLogin()
    {
        texterrorryl.text = "";
        texterroragr.text = "";
        texterrorplant.text = "";
        texterrorperfil.text = "";

        // Once iduser is cleared, the id label this component references is empty until it is
        // filled again.
        iduser.text = "";
        nomuser.text = "";
        resultshabits.text = "";
        resultstareas.text = "";
        textVida.text = "";
        textTamaño.text = "";
        textposplan.text = "";
        txtNamePlan.text = "";
        nomuserPerfil.text = "";
        correouserPerfil.text = "";

        nomuserInput.text = "";
        correouserInput.text = "";

        nomuserRInput.text = "";
        contrauserRInput.text = "";
        correouserRInput.text = "";

        nomhabitInnput.text = "";

        nomtareaInput.text = "";

        nomPlantInput.text = "";

        nomuserPerfilInput.text = "";
        correoPerfilInput.text = "";


        // Edit controls are hidden so that plant and profile start outside edit mode after the
        // next login.
        guardarPlantBtn.SetActive(false);
        cancelarPlantBtn.SetActive(false);

        guardarUsernameBtn.SetActive(false);
        guardarCorreoBtn.SetActive(false);
        cancelarPerfilBtn.SetActive(false);

        MenuUI.SetActive(false);
        LoginUI.SetActive(true);
        RegisUI.SetActive(false);
        HabitUI.SetActive(false);
        TareaUI.SetActive(false);

        PlantaUI.SetActive(false);
        InputNamePlanta.SetActive(false);

        PerfilUI.SetActive(false);
        InputNamePerfil.SetActive(false);
        InputCorreoPerfil.SetActive(false);

        SalirUI.SetActive(false);

        // Login and register share errorTextRyL, so it is the only error container left visible.
        errorTextRyL.SetActive(true);
        errorTextAgr.SetActive(false);
        errortextplant.SetActive(false);
        errorTextperfil.SetActive(false);
    }

    /// <summary>
    /// Unlike ShowLogin, this leaves PlantImg, the edit inputs and the other three error containers
    /// untouched.
    /// </summary>
    public void ShowRegister()
    {
        texterrorryl.text = "";
        nomuserRInput.text = "";
        contrauserRInput.text = "";
        correouserRInput.text = "";

        MenuUI.SetActive(false);
        LoginUI.SetActive(false);
        RegisUI.SetActive(true);
        HabitUI.SetActive(false);
        TareaUI.SetActive(false);

        PlantaUI.SetActive(false);

        PerfilUI.SetActive(false);

        SalirUI.SetActive(false);

        errorTextRyL.SetActive(true);
    }

    /// <summary>
    /// Habits and tasks share texterroragr and errorTextAgr, so switching between them clears the
    /// message.
    /// </summary>
    public void ShowHabits()
    {
        texterroragr.text = "";
        nomhabitInnput.text = "";

        MenuUI.SetActive(true);

        LoginUI.SetActive(false);
        RegisUI.SetActive(false);
        HabitUI.SetActive(true);
        TareaUI.SetActive(false);

        PlantaUI.SetActive(false);

        PerfilUI.SetActive(false);

        SalirUI.SetActive(false);

        errorTextRyL.SetActive(false);
        errorTextAgr.SetActive(true);
        errortextplant.SetActive(false);
        errorTextperfil.SetActive(false);
    }

    public void ShowTareas()
    {
        texterroragr.text = "";
        nomtareaInput.text = "";
        MenuUI.SetActive(true);

        LoginUI.SetActive(false);
        RegisUI.SetActive(false);
        HabitUI.SetActive(false);
        TareaUI.SetActive(true);

        PlantaUI.SetActive(false);

        PerfilUI.SetActive(false);

        SalirUI.SetActive(false);

        errorTextRyL.SetActive(false);
        errorTextAgr.SetActive(true);
        errortextplant.SetActive(false);
        errorTextperfil.SetActive(false);
    }

    /// <summary>
    /// Resets the plant screen to view mode, with the save and cancel buttons and the name input
    /// hidden. PlantImg is only ever activated in this class, never hidden.
    /// </summary>
    public void ShowPlanta()
    {
        texterrorplant.text = "";
        nomtareaInput.text = "";

        PlantImg.SetActive(true);
        guardarPlantBtn.SetActive(false);
        cancelarPlantBtn.SetActive(false);

        MenuUI.SetActive(true);

        LoginUI.SetActive(false);
        RegisUI.SetActive(false);
        HabitUI.SetActive(false);
        TareaUI.SetActive(false);

        PlantaUI.SetActive(true);
        InputNamePlanta.SetActive(false);

        PerfilUI.SetActive(false);
        InputNamePerfil.SetActive(false);
        InputCorreoPerfil.SetActive(false);

        SalirUI.SetActive(false);

        errorTextRyL.SetActive(false);
        errorTextAgr.SetActive(false);
        errortextplant.SetActive(true);
        errorTextperfil.SetActive(false);
    }

    /// <summary>
    /// Leaves profile edit mode the same way cancelarPerfil does, and also clears texterrorperfil.
    /// </summary>
    public void ShowPerfil()
    {
        texterrorperfil.text = "";
        nomuserPerfilInput.text = "";
        correoPerfilInput.text = "";

        guardarUsernameBtn.SetActive(false);
        guardarCorreoBtn.SetActive(false);
        cancelarPerfilBtn.SetActive(false);

        MenuUI.SetActive(true);

        LoginUI.SetActive(false);
        RegisUI.SetActive(false);
        HabitUI.SetActive(false);
        TareaUI.SetActive(false);

        PlantaUI.SetActive(false);
        InputNamePlanta.SetActive(false);

        PerfilUI.SetActive(true);
        InputNamePerfil.SetActive(false);
        InputCorreoPerfil.SetActive(false);

        SalirUI.SetActive(false);

        errorTextRyL.SetActive(false);
        errorTextAgr.SetActive(false);
        errortextplant.SetActive(false);
        errorTextperfil.SetActive(true);
    }
    
    /// <summary>
    /// Only SalirUI, MenuUI and the error labels change here, so the current panel stays active
    /// underneath the quit dialog.
    /// </summary>
    public void ShowSalir()
    {
        SalirUI.SetActive(true);

        texterrorryl.text = "";
        texterroragr.text = "";
        texterrorplant.text = "";
        texterrorperfil.text = "";

        errorTextRyL.SetActive(true);
        errorTextAgr.SetActive(false);
        errortextplant.SetActive(false);
        errorTextperfil.SetActive(false);

        MenuUI.SetActive(false);
    }

    /// <summary>
    /// Only SalirUI and MenuUI are reversed; the messages cleared and the error container changed
    /// by ShowSalir stay as ShowSalir left them.
    /// </summary>
    public void HideSalir() 
    {
        SalirUI.SetActive(false);
        MenuUI.SetActive(true);
    }

    /// <summary>
    /// EditPlant and CancelarPlant toggle the same three objects. Canceling does not clear
    /// nomPlantInput, so typed text is still there on the next edit.
    /// </summary>
    public void EditPlant() 
    {
        guardarPlantBtn.SetActive(true);
        cancelarPlantBtn.SetActive(true);
        InputNamePlanta.SetActive(true);
    }
    public void CancelarPlant() 
    {
        guardarPlantBtn.SetActive(false);
        cancelarPlantBtn.SetActive(false);
        InputNamePlanta.SetActive(false);
    }

    /// <summary>
    /// Name and email editing are mutually exclusive: each shows its own input and save button and
    /// hides the other pair, while cancel is shown for both.
    /// </summary>
    public void EditPerfilName() 
    {
        InputNamePerfil.SetActive(true);
        InputCorreoPerfil.SetActive(false);
        guardarUsernameBtn.SetActive(true);
        guardarCorreoBtn.SetActive(false);
        cancelarPerfilBtn.SetActive(true);
    }

    public void EditPerfilCorreo() 
    {
        InputNamePerfil.SetActive(false);
        InputCorreoPerfil.SetActive(true);
        guardarUsernameBtn.SetActive(false);
        guardarCorreoBtn.SetActive(true);
        cancelarPerfilBtn.SetActive(true);
    }

    /// <summary>
    /// Leaves edit mode for both fields and empties both inputs, so a half-typed value is not kept.
    /// </summary>
    public void cancelarPerfil() 
    {
        InputNamePerfil.SetActive(false);
        InputCorreoPerfil.SetActive(false);
        guardarUsernameBtn.SetActive(false);
        guardarCorreoBtn.SetActive(false);
        cancelarPerfilBtn.SetActive(false);
        nomuserPerfilInput.text = "";
        correoPerfilInput.text = "";

    }
}
