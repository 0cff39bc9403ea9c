/*
 * Shows a French or Dutch sign-up form with four text fields. Its Send button opens a mailto
 * message only when every field is filled. Start picks the language column ln and computes every
 * rectangle and font size from the screen size once, so later resizes don't reflow the layout.
 * OnGUI redraws labels and fields each frame and stores the typed text back into the four strings.
 * In Update, a single touch ending on the home texture loads the Scenario scene.
 */
using UnityEngine;
using TrainDS;
using System;

public class Inscription : MonoBehaviour {

    public GUIStyle styleBtn,styleTitle;
    public GameObject home;

    /// <summary>
    /// Column index into label, where 0 is FR and 1 is used for any other language.
    /// </summary>
    private int ln;
    private Rect rectSend, rectTitle, rectLabel;

    /// <summary>
    /// Holds the fields for first name, last name, mail and phone, in the same order as rows 0 to 3
    /// of label.
    /// </summary>
    private Rect[] rectField = new Rect[4];

    // Languages limited to [fr, nl], enough for our usecase
    private readonly string[,] label = {
        { "Prénom"              ,   "Voornaam"  },
        { "Nom"                 ,   "Naam"      },
        { "Mail"                ,   "Mail"      },
        { "Téléphone"           ,   "Telefoon"  },
        { "Formulaire d'inscription", "Inschrijfformulier"},
        { "Envoyer" , "Opsturen" },
        { "Demande d'informations", "Informaties aanvragen" }
    };

    public string addressMailFR = "fr-fake@fake", addressMailNL = "nl.fake@fake";

    /// <summary>
    /// GUI.TextField truncates each field to this many characters.
    /// </summary>
    private readonly int fieldMaxLength = 30;

    string firstname = string.Empty,
           lastname = string.Empty,
           email = string.Empty,
           phone = string.Empty;

    private void Start() {

        ln = (ScenarioDS.Langue == ScenarioDS.TypeLangue.FR) ? 0 : 1;

        rectSend.width = Screen.width * 0.33f;
        rectSend.height = Screen.height * 0.13f;

        // Center is set after width and height, so the button is centred horizontally at 85% of
        // screen height.
        rectSend.center = new Vector3(Screen.width / 2, Screen.height * 0.85f);

        rectTitle = new Rect(Screen.width * 0.0f, Screen.height * 0.05f, Screen.width * 1.0f, Screen.height * 0.15f);

        rectField[0] = new Rect(Screen.width * 0.05f, Screen.height * 0.3f, Screen.width * 0.4f, Screen.height * 0.1f);
        rectField[1] = new Rect(Screen.width * 0.55f, Screen.height * 0.3f, Screen.width * 0.4f, Screen.height * 0.1f);
        rectField[2] = new Rect(Screen.width * 0.05f, Screen.height * 0.5f, Screen.width * 0.4f, Screen.height * 0.1f);
        rectField[3] = new Rect(Screen.width * 0.55f, Screen.height * 0.5f, Screen.width * 0.4f, Screen.height * 0.1f);

        // Fonts scale linearly with a reference height of 390, so a 780-pixel screen gives a
        // 60-point button font.
        styleBtn.fontSize = (int)(Screen.height / 390f * 30);
        styleTitle.fontSize = (int)(Screen.height / 390f * 42);

    }

    private void Update() {
        if (Input.touchCount == 1) {
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                // Only a gesture with exactly one finger, ending inside the home texture's screen
                // rect, counts.
                Rect r = home.guiTexture.GetScreenRect();
                if (r.Contains(Input.GetTouch(0).position))
                    Application.LoadLevel("Scenario");
            }
        }
    }

    private void OnGUI() {

        GUI.Label(rectTitle, label[4, ln], styleTitle);

        // If any field is empty, pressing the button silently does nothing.
        if (GUI.Button(rectSend, new GUIContent(label[5, ln]), styleBtn)) {
            if (  !string.IsNullOrEmpty(firstname)
                    && !string.IsNullOrEmpty(lastname)
                    && !string.IsNullOrEmpty(email)
                    && !string.IsNullOrEmpty(phone)) {
                SendEmail();
            }
        }

        // These settings go into the shared GUI.skin every frame and apply to all following labels
        // and fields.
        GUI.skin.textField.fontSize = (int)(Screen.height / 390f * 27f);
        GUI.skin.textField.alignment = TextAnchor.MiddleCenter;

        GUI.skin.label.normal.textColor = Color.black;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.skin.label.fontSize = (int) (Screen.height / 390f * 21);

        // i walks rows 0 to 3, pairing label row i with field i, and the post-increment in each
        // TextField call moves to the next pair.
        int i = 0;

        rectLabel = rectField[i];
        // Each caption sits 7% of screen height above its field.
        rectLabel.y -= Screen.height * 0.07f;
        GUI.Label(rectLabel, label[i, ln]);

        firstname = GUI.TextField(rectField[i++], firstname, fieldMaxLength);

         rectLabel = rectField[i];
        rectLabel.y -= Screen.height * 0.07f;
        GUI.Label(rectLabel, label[i, ln]);

        lastname = GUI.TextField(rectField[i++], lastname, fieldMaxLength);

        rectLabel = rectField[i];
        rectLabel.y -= Screen.height * 0.07f;
        GUI.Label(rectLabel, label[i, ln]);

        email = GUI.TextField(rectField[i++], email, fieldMaxLength);

        rectLabel = rectField[i];
        rectLabel.y -= Screen.height * 0.07f;
        GUI.Label(rectLabel, label[i, ln]);

        phone = GUI.TextField(rectField[i++], phone, fieldMaxLength);
    }

    void SendEmail() {
        string address = (ScenarioDS.Langue == ScenarioDS.TypeLangue.FR) ? addressMailFR : addressMailNL;

        // Row 6 of label gives the subject in the chosen language.
        string subject = MyEscapeURL(label[6, ln]);
        string body = MyEscapeURL("FirstName: " + firstname + "\n" +
            "LastName: " + lastname + "\n" +
            "Mail: " + email + "\n" +
            "Phone: " + phone);

        Application.OpenURL("mailto:" + address + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url) {
        // EscapeURL turns spaces into plus signs, which mailto doesn't read as spaces, so they
        // become %20, while a typed plus is already %2B and stays intact.
        return WWW.EscapeURL(url, System.Text.Encoding.UTF8).Replace("+", "%20");
    }

}
