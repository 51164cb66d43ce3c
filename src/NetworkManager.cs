/*
 * Keeps a habit-tracking client in step with a PHP backend: every call posts form fields through
 * UnityWebRequest and writes the plain-text reply straight into a UI Text, and those Texts are the
 * only client state (user id, plant life, size and position). Login and the public actions that
 * change data first probe the server with checkConnectionWeb, and start their worker coroutine
 * only when it answers; otherwise they show a no-connection message. A successful login runs
 * CO_IdUser, which fires every fetch, waits, and then starts three self-restarting loops that
 * slowly lower the plant's life, size and position. Completing a habit or task raises those three
 * values within caps, saves them and reads them back. Steps that depend on earlier requests are
 * spaced with fixed waits instead of waiting for those requests to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Globalization;

public class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Found in Awake; every follow-up fetch and loop restart goes through this reference, so it
    /// runs on the first NetworkManager that FindObjectOfType returns.
    /// </summary>
    private NetworkManager networkManager;
    /// <summary>
    /// Base URL for the probe and every endpoint; each path is appended with no separator, so the
    /// value must end with a slash. The Inspector value overrides this default.
    /// </summary>
    [SerializeField] private string servidor = "https://habit-backend.example/";
    // The plant's decimals are written and stored with a comma, whatever the device's culture.
    private static readonly CultureInfo decimales = CultureInfo.GetCultureInfo("es-ES");
    /// <summary>
    /// Input GameObjects for name, email and plant name; each is hidden one second after its edit
    /// reply arrives.
    /// </summary>
    [SerializeField] private GameObject nomuserPerfilInput;
    [SerializeField] private GameObject correoPerfilInput;
    [SerializeField] private GameObject nomPlantInput;
    /// <summary>
    /// Message labels: 18 for register and login, 19 for habits and tasks, 20 for the plant, 21 for
    /// the profile. Each one shows raw server replies or the no-connection text.
    /// </summary>
    [SerializeField] private Text texterrorryl;
    [SerializeField] private Text texterroragr;
    [SerializeField] private Text texterrorplant;
    [SerializeField] private Text texterrorperfil;
    /// <summary>
    /// Holds the user id returned at login. The decay loops compare their own id against this label
    /// and stop when it differs.
    /// </summary>
    [SerializeField] private Text iduser;
    [SerializeField] private Text nomuser;
    [SerializeField] private Text resultshabits;
    [SerializeField] private Text resultstareas;
    /// <summary>
    /// Position, life and size labels hold the last values read from the server, and the add and
    /// decay math parses them. They act as the plant's state, and "---" is treated as a missing
    /// value.
    /// </summary>
    [SerializeField] private Text textposplan;
    [SerializeField] private Text textVida;
    [SerializeField] private Text textTamaño;
    [SerializeField] private Text txtNamePlan;
    [SerializeField] private Text nomuserPerfil;
    [SerializeField] private Text correouserPerfil;
    /// <summary>
    /// Panels switched at login.
    /// </summary>
    [SerializeField] private GameObject MenuUI;
    [SerializeField] private GameObject LoginUI;
    [SerializeField] private GameObject RegisUI;
    [SerializeField] private GameObject HabitUI;
    [SerializeField] private GameObject TareaUI;
    [SerializeField] private GameObject PlantImg;
    [SerializeField] private GameObject PlantaUI;
    [SerializeField] private GameObject PerfilUI;
    [SerializeField] private GameObject SalirUI;
    [SerializeField] private GameObject errorTextRyL;
    [SerializeField] private GameObject errorTextAgr;
    [SerializeField] private GameObject errortextplant;
    [SerializeField] private GameObject errorTextperfil;
    private void Awake() 
    {
        // Runs before Start, so the reference is set before any coroutine uses it.
        networkManager = FindObjectOfType<NetworkManager>();
    }
    void Start()
    {
        // Probes the server once at startup. Success is only printed; failure shows on the login
        // label.
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                print("Connected");
                return;
            }
            else 
            {
                 texterrorryl.text = "No tienes conexion a internet";
            }
        }));
    }
    /// <summary>
    /// Uses a plain WWW GET on the base URL; the request counts as offline only when it ends with a
    /// non-null error. The callback runs once, after the request completes.
    /// </summary>
    IEnumerator checkConnectionWeb(System.Action<bool> action)
    {
        WWW www = new WWW(servidor);
        yield return www;
        if (www.error != null)
        {
            action(false); 
        }
        else
        {
            action(true); 
        }
        
    }
    
    //Registrar Usuario
    public void CreateUser(string usuario, string contraseña, string email)
    {
        // Registration starts only if the probe succeeded; each connection-gated action below
        // follows the same pattern.
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_CreateUser(usuario, contraseña, email));
                return;
            }
            else 
            {
                 texterrorryl.text = "No tienes conexion a internet";
            }
        }));
       
    }
    IEnumerator CO_CreateUser(string usuario, string contraseña, string email)
    {
        WWWForm form = new WWWForm();
        form.AddField("usuario", usuario);
        form.AddField("contraseña", contraseña);
        form.AddField("email", email);
        // Field names must match what the PHP script reads. The reply is shown as is; this method
        // never checks the request's result.
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/registro/createUser.php", form);
        yield return www.SendWebRequest();
        texterrorryl.text = www.downloadHandler.text;
    }
    
    //Login de Usuario
    public void CheckUser(string usuariol, string contraseñal)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_CheckUser(usuariol, contraseñal));
                return;
            }
            else 
            {
                 texterrorryl.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_CheckUser(string usuariol, string contraseñal)
    {
        WWWForm form = new WWWForm();
        form.AddField("usuariol", usuariol);
        form.AddField("contraseñal", contraseñal);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/login/checkUser.php", form);
        yield return www.SendWebRequest();
        // The reply is shown before the error check, so the label shows whatever the server sent,
        // even on failure.
        texterrorryl.text = www.downloadHandler.text;
        if (www.isNetworkError || www.isHttpError) 
        {
            Debug.LogError(www.error);
        }
        else 
        {  
            
            // Login succeeds only on an exact match with this reply; any other text, even with
            // extra whitespace, is treated as a failed login.
            if(www.downloadHandler.text == "Bienvenido a EcoHabitos") 
            {
                // Runs on its own and fills the user id and all data while the panels switch
                // below.
                StartCoroutine(CO_IdUser(usuariol)); 
                // Shows the typed name for now; CO_CheckNamePerf later replaces it with the stored
                // name.
                nomuser.text = usuariol;
                
                texterroragr.text = "";
                //Interfaces de EcoHabitos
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
            else 
            {
                nomuser.text = "";
            }
        }
    }

    //Checkar Id por Inicio de sesion
    IEnumerator CO_IdUser(string usuariol)
    {
        WWWForm form = new WWWForm();
        form.AddField("usuariol", usuariol);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/login/idUser.php", form);
        yield return www.SendWebRequest();
        // The reply is taken as the user id and passed as text to every fetch below.
        iduser.text = www.downloadHandler.text;
        networkManager.CheckHabits(iduser.text);
        networkManager.CheckTareas(iduser.text);
        networkManager.CheckCorreo(iduser.text);
        networkManager.CheckNamePerf(iduser.text);
        networkManager.CheckNamePlant(iduser.text);
        networkManager.CheckvidPlant(iduser.text);
        networkManager.CheckposPlant(iduser.text);
        networkManager.ChecktamPlant(iduser.text);
        // The three-second pause gives the eight fetches time to fill the plant labels before the
        // decay loops start. The values passed in are only forwarded between rounds, because each
        // round reads the current label.
        yield return new WaitForSeconds(3);  
        networkManager.restarPos(textposplan.text, iduser.text);
        networkManager.restarVid(textVida.text, iduser.text);
        networkManager.restarTam(textTamaño.text, iduser.text);
    }

    //Mostrar Habitos Agregados
    public void CheckHabits(string iduser)
    {
        StartCoroutine(CO_CheckHabits(iduser));
    }
    IEnumerator CO_CheckHabits(string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/habitos/checkHabits.php", form);
        yield return www.SendWebRequest();
        // The placeholder is overwritten in the same frame, so the server's reply is what shows.
        yield return new WaitForSeconds(0.01f);
        resultshabits.text = "No Tienes ningun habito registrado";
        resultshabits.text = www.downloadHandler.text;
    }
    
    //Mostrar Tareas Agregadas
    public void CheckTareas(string iduser)
    {
        StartCoroutine(CO_CheckTareas(iduser));
    }
    IEnumerator CO_CheckTareas(string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/tareas/checkTareas.php", form);
        yield return www.SendWebRequest();
        resultstareas.text = www.downloadHandler.text;
    }
    
    //Mostrar Correo en Perfil
    public void CheckCorreo(string iduser)
    {
        StartCoroutine(CO_CheckCorreo(iduser));
    }
    IEnumerator CO_CheckCorreo(string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/perfil/checkCorreoUser.php", form);
        yield return www.SendWebRequest();
        correouserPerfil.text = www.downloadHandler.text;
    }
    
    //Mostrar Nombre de Usuario en '|Perfil' y el 'Menu Inicial'
    public void CheckNamePerf(string iduser)
    {
        StartCoroutine(CO_CheckNamePerf(iduser));
    }
    IEnumerator CO_CheckNamePerf(string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/perfil/checkNameUser.php", form);
        yield return www.SendWebRequest();
        nomuserPerfil.text = www.downloadHandler.text;
        // Also updates the menu label, replacing the name typed at login.
        nomuser.text = www.downloadHandler.text;
    }
    
    //Mostrar Nombre de la Planta en la 'Interfaz de la Planta'
    public void CheckNamePlant(string iduser)
    {
        StartCoroutine(CO_CheckNamePlant(iduser));
    }
    IEnumerator CO_CheckNamePlant(string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/planta/checkPlantName.php", form);
        yield return www.SendWebRequest();
        txtNamePlan.text = www.downloadHandler.text;
    }

    //Mostrar porcentaje de vida por defecto al ingresar a la app
    public void CheckvidPlant(string iduser)
    {
        StartCoroutine(CO_CheckvidPlant(iduser));
    }
    IEnumerator CO_CheckvidPlant(string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/planta/checkPlantVid.php", form);
        yield return www.SendWebRequest();
        textVida.text = www.downloadHandler.text;
    }

    //Mostrar tamaño de la planta por defecto al ingresar a la app
    public void ChecktamPlant(string iduser)
    {
        StartCoroutine(CO_ChecktamPlant(iduser));
    }
    IEnumerator CO_ChecktamPlant(string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/planta/checkPlantTam.php", form);
        yield return www.SendWebRequest();
        textTamaño.text = www.downloadHandler.text;
    }
    
    //Mostrar posisición de la planta por defecto al ingresar a la app
    public void CheckposPlant(string iduser)
    {
        StartCoroutine(CO_CheckposPlant(iduser));
    }
    IEnumerator CO_CheckposPlant(string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/planta/checkPlantPos.php", form);
        yield return www.SendWebRequest();
        textposplan.text = www.downloadHandler.text;
        // The one-second wait comes after the label is set and before the image moves.
        yield return new WaitForSeconds(1);
        // Parsed with the comma culture, so a reply of "0,5" becomes 0.5 and the image moves to
        // (0.4, 0.5, 90). A non-numeric reply makes float.Parse throw, which ends this coroutine
        // and leaves the image where it was.
        float valoratributo = float.Parse(textposplan.text, decimales);
        PlantImg.transform.position = new Vector3(0.4f, valoratributo, 90);
    }
    
    //Agregar Habito
    public void CreateHabit(string nomhabit, string complet, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_CreateHabit(nomhabit, complet, iduser));
                return;
            }
            else 
            {
                 texterroragr.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_CreateHabit(string nomhabit, string complet, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("nomhabit", nomhabit);
        form.AddField("complet", complet);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/habitos/createHabit.php", form);
        yield return www.SendWebRequest();
        texterroragr.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        // Re-reads the habit list after a second so the new entry appears.
        networkManager.CheckHabits(iduser);
    }

    //Completar Habito
    public void CompletHabit(string nomhabit, string complet, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_CompletHabit(nomhabit, complet, iduser));
                return;
            }
            else 
            {
                 texterroragr.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_CompletHabit(string nomhabit, string complet, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("nomhabit", nomhabit);
        form.AddField("complet", complet);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/habitos/completHabits.php", form);
        yield return www.SendWebRequest();
        texterroragr.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        // The list refresh starts before the plant changes, which follow only on this exact reply
        // text.
        networkManager.CheckHabits(iduser);
        
        //Aumentar Vida %
        if(www.downloadHandler.text == "Su habito se ha completado") 
        {
            // An unset life counts as 80, so the first completion saves 90.
            if(textVida.text == "---")
            {
                textVida.text = "80";
            }
            yield return new WaitForSeconds(1f);
            
            int vida;
            // If parsing fails, vida stays 0. Example: "95" plus 10 is 105, which is capped to
            // 100.
            int.TryParse(textVida.text, out vida);
            int aumento = 10;
            int nuevaVida = aumento + vida;
            if (nuevaVida > 100)
            {
                nuevaVida = 100;
            }
            // The save is not awaited; the one-second pause before re-reading gives it time to
            // land.
            StartCoroutine(AddVid(nuevaVida.ToString(), iduser));
            
            yield return new WaitForSeconds(1);
            // Shows the plant again, since the decay loop hides it at zero life.
            PlantImg.SetActive(true);
            networkManager.CheckvidPlant(iduser);
        }
        //Aumentar Tamaño
        if(www.downloadHandler.text == "Su habito se ha completado") 
        {
            // An unset size counts as 0. Example: "48" plus 5 is 53, capped to 50.
            if(textTamaño.text == "---")
            {
                textTamaño.text = "0";
            }
            yield return new WaitForSeconds(1f);
            
            int tam;
            int.TryParse(textTamaño.text, out tam);
            int aumento = 5;
            int nuevoTam = aumento + tam;
            if (nuevoTam > 50)
            {
                nuevoTam = 50;
            }
            StartCoroutine(Addtam(nuevoTam.ToString(), iduser));
            
            yield return new WaitForSeconds(1);
            PlantImg.SetActive(true);
            networkManager.ChecktamPlant(iduser);
        }
        //Aumentar Posicion
        if(www.downloadHandler.text == "Su habito se ha completado") 
        {
            yield return new WaitForSeconds(1f);
            
            // Position rises by 0.5 up to a ceiling of 1.5. Example: "1,2" becomes 1.7 and is
            // capped to 1.5; "-2,5" becomes -2.0.
            decimal topposPlan = 1.5m;
            decimal aumento = 0.5m;
            decimal posfinal;
            // If parsing fails, posfinal is 0, so the saved position is 0.5.
            decimal.TryParse(textposplan.text, NumberStyles.Number, decimales, out posfinal);
            posfinal += aumento;
            if (posfinal > topposPlan)
            {
                posfinal = topposPlan;
            }
            // Formatted with the comma culture so the stored text matches what CheckposPlant
            // parses.
            StartCoroutine(Addpos(posfinal.ToString(decimales), iduser));
            yield return new WaitForSeconds(1);
            PlantImg.SetActive(true);
            networkManager.CheckposPlant(iduser);
        }
    }

    //Eliminar Habito
    public void DeleteHabit(string nomhabit, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_DeleteHabit(nomhabit, iduser));
                return;
            }
            else 
            {
                 texterroragr.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_DeleteHabit(string nomhabit, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("nomhabit", nomhabit);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/habitos/deleteHabits.php", form);
        yield return www.SendWebRequest();
        texterroragr.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        // Refreshes the list after the delete reply so the removed habit disappears.
        networkManager.CheckHabits(iduser);
    }

    //Crear Tarea   
    public void CreateTarea(string nomtarea, string complet, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_CreateTarea(nomtarea, complet, iduser));
                return;
            }
            else 
            {
                 texterroragr.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_CreateTarea(string nomtarea, string complet, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("nomtarea", nomtarea);
        form.AddField("complet", complet);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/tareas/createTarea.php", form);
        yield return www.SendWebRequest();
        texterroragr.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        // Re-reads the task list a second after the reply.
        networkManager.CheckTareas(iduser);
    }

    //Completar Tarea
    public void CompletTarea(string nomtarea, string complet, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_CompletTarea(nomtarea, complet, iduser));
                return;
            }
            else 
            {
                 texterroragr.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_CompletTarea(string nomtarea, string complet, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("nomtarea", nomtarea);
        form.AddField("complet", complet);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/tareas/completTareas.php", form);
        yield return www.SendWebRequest();
        texterroragr.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        networkManager.CheckTareas(iduser);
        
        // Same life, size and position rules as CO_CompletHabit, here triggered by the
        // task-completed reply.
        if(www.downloadHandler.text == "Su tarea se ha completado") 
        {
            if(textVida.text == "---")
            {
                // Unset life counts as 80; "95" plus 10 is capped to 100.
                textVida.text = "80";
            }
            yield return new WaitForSeconds(1f);
            
            int vida;
            int.TryParse(textVida.text, out vida);
            int aumento = 10;
            int nuevaVida = aumento + vida;
            if (nuevaVida > 100)
            {
                nuevaVida = 100;
            }
            StartCoroutine(AddVid(nuevaVida.ToString(), iduser));
            
            yield return new WaitForSeconds(1);
            PlantImg.SetActive(true);
            networkManager.CheckvidPlant(iduser);
        }
   
        if(www.downloadHandler.text == "Su tarea se ha completado") 
        {
            if(textTamaño.text == "---")
            {
                // Unset size counts as 0, and the result is capped at 50.
                textTamaño.text = "0";
            }
            yield return new WaitForSeconds(1f);
            
            int tam;
            int.TryParse(textTamaño.text, out tam);
            int aumento = 5;
            int nuevoTam = aumento + tam;
            if (nuevoTam > 50)
            {
                nuevoTam = 50;
            }
            StartCoroutine(Addtam(nuevoTam.ToString(), iduser));
            
            yield return new WaitForSeconds(1);
            PlantImg.SetActive(true);
            networkManager.ChecktamPlant(iduser);
        }
        //Aumentar Posicion
        if(www.downloadHandler.text == "Su tarea se ha completado") 
        {
            yield return new WaitForSeconds(1f);
            
            decimal topposPlan = 1.5m;
            decimal aumento = 0.5m;
            decimal posfinal;
            // Same step of 0.5 and ceiling of 1.5 as for habits; an unparsable label counts as 0.
            decimal.TryParse(textposplan.text, NumberStyles.Number, decimales, out posfinal);
            posfinal += aumento;
            if (posfinal > topposPlan)
            {
                posfinal = topposPlan;
            }
            StartCoroutine(Addpos(posfinal.ToString(decimales), iduser));
            yield return new WaitForSeconds(1);
            PlantImg.SetActive(true);
            networkManager.CheckposPlant(iduser);
        }
    }

    //Eliminar Tarea
    public void DeleteTarea(string nomtarea, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_DeleteTarea(nomtarea, iduser));
                return;
            }
            else 
            {
                 texterroragr.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_DeleteTarea(string nomtarea, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("nomtarea", nomtarea);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/tareas/deleteTareas.php", form);
        yield return www.SendWebRequest();
        texterroragr.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        networkManager.CheckTareas(iduser);
    }

    //Editar Nombre del Usuario
    public void EditName(string nomuser, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_EditName(nomuser, iduser));
                return;
            }
            else 
            {
                 texterrorperfil.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_EditName(string nomuser, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("nomuser", nomuser);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/perfil/editNameUser.php", form);
        yield return www.SendWebRequest();
        texterrorperfil.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        // Hides the name input a second after the reply, then reloads the name into the profile
        // and menu.
        nomuserPerfilInput.SetActive(false);
        networkManager.CheckNamePerf(iduser);
    }

    //Editar Correo del Usuario
    public void EditCorreo(string correo, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_EditCorreo(correo, iduser));
                return;
            }
            else 
            {
                 texterrorperfil.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_EditCorreo(string correo, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("correo", correo);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/perfil/editCorreoUser.php", form);
        yield return www.SendWebRequest();
        texterrorperfil.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        // Hides the email input, then reloads the email from the server.
        correoPerfilInput.SetActive(false);
        networkManager.CheckCorreo(iduser);
    }

    //Editar Nombre de la Planta
    public void EditNomPlant(string nomplant, string iduser)
    {
        StartCoroutine(checkConnectionWeb(isConnected =>
        {
            if (isConnected)
            {
                StartCoroutine(CO_EditNomPlant(nomplant, iduser));
                return;
            }
            else 
            {
                 texterrorplant.text = "No tienes conexion a internet";
            }
        }));
    }
    IEnumerator CO_EditNomPlant(string nomplant, string iduser)
    {
        WWWForm form = new WWWForm();
        form.AddField("nomplant", nomplant);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/planta/editPlant.php", form);
        yield return www.SendWebRequest();
        texterrorplant.text = www.downloadHandler.text;
        yield return new WaitForSeconds(1f);
        // Hides the plant-name input, then reloads the name shown on the plant panel.
        nomPlantInput.SetActive(false);
        networkManager.CheckNamePlant(iduser);
    }

    //Porcentaje de vida 
    IEnumerator AddVid(string vidplant, string iduser)
    {
        // Saves a new life value. The reply is ignored, so callers read it back with CheckvidPlant
        // after a pause.
        WWWForm form = new WWWForm();
        form.AddField("vidplant", vidplant);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/planta/addVid.php", form);
        yield return www.SendWebRequest();
    }
    
    /// <summary>
    /// Entry point for the life decay loop; each round ends by calling this again, which starts a
    /// new coroutine.
    /// </summary>
    public void restarVid(string vidplant, string iduser)
    {
        StartCoroutine(restvid(vidplant, iduser));
    }
    
    /// <summary>
    /// One round: wait 30 s, stop if the logged-in id changed, lower life by 1 down to 0, save,
    /// re-read after 1 s, wait 30 s more, then start the next round. That is about one step every
    /// 61 seconds.
    /// </summary>
    IEnumerator restvid(string vidplant, string iduser)
    {
        yield return new WaitForSeconds(30f);
        // this.iduser is the label; the parameter is the id this loop was started for.
        if (this.iduser.text != iduser)
        {
            yield break;
        }
       
        // Here an unset life counts as 0, so the plant is hidden. Example: "1" drops to 0 and is
        // hidden; "50" drops to 49.
        if(textVida.text == "---")
        {
            textVida.text = "0";
        }
        int vida;
        int.TryParse(textVida.text, out vida);
        
        int disminucion = 1;
        
        int resta = vida - disminucion;
        if (resta <= 0) 
        {
            resta = 0;
            PlantImg.SetActive(false);
        }
        else 
        {
            PlantImg.SetActive(true);
        }

        print(resta);
        
        StartCoroutine(AddVid(resta.ToString(), iduser));
        yield return new WaitForSeconds(1);  
        networkManager.CheckvidPlant(iduser);
       
        yield return new WaitForSeconds(30f);
        // Forwards the original argument unchanged; the next round reads the label again.
        networkManager.restarVid(vidplant, iduser);
    }
    
    //Tamaño de la Planta
    IEnumerator Addtam(string tamplant, string iduser)
    {
        // Saves a new size value; the reply is ignored.
        WWWForm form = new WWWForm();
        form.AddField("tamplant", tamplant);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/planta/addTam.php", form);
        yield return www.SendWebRequest();
    }
    
    public void restarTam(string tamplant, string iduser)
    {
        StartCoroutine(resttam(tamplant, iduser));
    }
    
    /// <summary>
    /// Same cycle as restvid, but size never hides the image and the final wait is 40 s, about one
    /// step every 71 seconds. Example: "3" becomes 2, and "0" stays 0.
    /// </summary>
    IEnumerator resttam(string tamplant, string iduser)
    {
        yield return new WaitForSeconds(30f);
        if (this.iduser.text != iduser)
        {
            yield break;
        }
        
        if(textTamaño.text == "---")
        {
            textTamaño.text = "0";
        }
        int tam;
        int.TryParse(textTamaño.text, out tam);
        
        int disminucion = 1;
        
        int resta = tam - disminucion;
        if (resta <= 0) 
        {
            resta = 0;
        }

        print(resta);
        
        StartCoroutine(Addtam(resta.ToString(), iduser));
        yield return new WaitForSeconds(1);  
        networkManager.ChecktamPlant(iduser);
       
        yield return new WaitForSeconds(40f);
        // Starts the next round through the shared reference.
        networkManager.restarTam(tamplant, iduser);
    }

    //Posicion de la Planta
    IEnumerator Addpos(string posplant, string iduser)
    {
        // Saves a new position value; the text uses a comma decimal, as produced by its callers.
        WWWForm form = new WWWForm();
        form.AddField("posplant", posplant);
        form.AddField("iduser", iduser);
        UnityWebRequest www = UnityWebRequest.Post(servidor + "ecohabitos/planta/addPos.php", form);
        yield return www.SendWebRequest();
    }
    
    public void restarPos(string posplant, string iduser)
    {
        StartCoroutine(restpos(posplant, iduser));
    }
    
    /// <summary>
    /// One round: wait 30 s, stop on a changed id, lower the position by 0.2 down to a floor of
    /// -2.5, save, re-read after 1 s, then wait 20 s. That is about one step every 51 seconds.
    /// </summary>
    IEnumerator restpos(string posplant, string iduser)
    {
        yield return new WaitForSeconds(30f);
        if (this.iduser.text != iduser)
        {
            yield break;
        }

        decimal min = -2.5m;
        decimal posresta = 0.2m;
        decimal posactual;
        // If parsing fails, posactual is 0, so the saved position becomes -0.2.
        decimal.TryParse(textposplan.text, NumberStyles.Number, decimales, out posactual);
        decimal totalpos = posactual - posresta;
        
        // Example: "-2,4" minus 0.2 is -2.6, which is clamped to -2.5 and saved as "-2,5".
        if (totalpos < min)
        {
            totalpos = min;
        }
        print(totalpos);
        StartCoroutine(Addpos(totalpos.ToString(decimales), iduser));
        yield return new WaitForSeconds(1);  
        // Re-reading the position also moves PlantImg to the new height.
        networkManager.CheckposPlant(iduser);
        yield return new WaitForSeconds(20f);
        networkManager.restarPos(posplant, iduser);
    }
} 
