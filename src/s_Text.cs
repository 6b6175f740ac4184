/*
 * Holds the game's localized UI texts as static fields and fills them from an XML document chosen
 * by the system language. LoadTexts picks a built-in resource by language code, and LoadTextsFrom
 * walks the root element's sections, handing each named node to an overloaded Load that reads a
 * text attribute plus a parameters child with fallback values. An optional external file is parsed
 * afterwards, so its sections replace the built-in ones. AssignText pushes a loaded entry into a
 * TextMeshPro object, and GetTask1Text builds the current level's task sentence from a template.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

using System.Xml;

using TMPro;

//info ========================
/* Class for all text data: xml reader, text forming and localization
 */

//========================
public class s_Text
{
    /// <summary>
    /// Becomes true at the end of LoadTextsFrom, once every section of a document has been read;
    /// nothing here sets it back to false, so if a later parse fails partway it still reports the
    /// earlier load.
    /// </summary>
    public static bool textWereLoaded = false;

    // Each text object's local position before AssignText first moved it by an offset.
    static readonly ConditionalWeakTable<Transform, StrongBox<Vector3>> textPlaces =
        new ConditionalWeakTable<Transform, StrongBox<Vector3>>();

    /// <summary>
    /// Read from the string attribute of Words/Default_Player_Name; stays null until a document
    /// with a Words section is parsed.
    /// </summary>
    public static string Default_Player_Name;

    //dialogs
    public static List<txt_DialogString>[] txt_dialogs;

    //info ===========================================
    /* START TXT. */
    
    public static txt_Text txt_Text_Empty = new txt_Text()
    {
        text =  string.Empty,
        fontSize =      6f,
        spacing =       0f,
        leading =       0f,
        alignmentX =    1,
        alignmentY =    1,
        wordWrap =  true,
        offSet =    new Vector2(0, 0)
    };

    /// <summary>
    /// Filled from the Start_button, Options_button and Exit_button nodes of the MainMenu section.
    /// </summary>
    public static txt_Button MM_Start_button = new txt_Button();
    public static txt_Button MM_Options_button = new txt_Button();
    public static txt_Button MM_Exit_button = new txt_Button();

    /// <summary>
    /// Filled from Welcome_message_1 and Welcome_message_2 in the MainMenu section.
    /// </summary>
    public static txt_Text MM_Welcome_message_1 = new txt_Text();
    public static txt_Text MM_Welcome_message_2 = new txt_Text();

    /// <summary>
    /// Filled from the Options section, one node per field with the same name.
    /// </summary>
    public static txt_Text Options_Title = new txt_Text();
    public static txt_Text Options_Music_Volume = new txt_Text();
    public static txt_Text Options_SoundFx_Volume = new txt_Text();
    public static txt_Text Options_Tutorial = new txt_Text();
    public static txt_Text Options_Fullscreen = new txt_Text();
    public static txt_Text Options_Cursor = new txt_Text();
    public static txt_Button Options_Credits_button = new txt_Button();

    /// <summary>
    /// Read from Awards_Title; the arrays below are filled by a loop fixed at ten.
    /// </summary>
    public static txt_Text Awards_Title = new txt_Text();
    /// <summary>
    /// Ten slots each, matching the loop over Awards_Name_0..9 and Awards_Text_0..9; each slot gets
    /// a new txt_Text on every load.
    /// </summary>
    public static txt_Text[] Awards_Names = new txt_Text[10];
    public static txt_Text[] Awards_Texts = new txt_Text[10];

    /// <summary>
    /// Filled from the ChoosePlayer section's cp_ nodes; EnterName_Title comes from en_Title in the
    /// same section.
    /// </summary>
    public static txt_Text ChoosePlayer_Title = new txt_Text();
    public static txt_Button ChoosePlayer_Create_button = new txt_Button();
    public static txt_Button ChoosePlayer_Choose_button = new txt_Button();
    public static txt_Button ChoosePlayer_Delete_button = new txt_Button();
    public static txt_Text EnterName_Title = new txt_Text();

    public static txt_Text level_title = new txt_Text();

    /// <summary>
    /// The array lengths decide how many numbered nodes the Popup section must hold: seven
    /// popup_task_main_0..6 and six popup_task_figure_0..5.
    /// </summary>
    public static txt_Text[]    popup_task_main = new txt_Text[7];
    public static txt_Text[]    popup_task_figures = new txt_Text[6];

    public static txt_Text result_award = new txt_Text();
    public static txt_Text result_boss_not_defeated = new txt_Text();
    public static txt_Text result_task_completed = new txt_Text();
    public static txt_Text result_gameover = new txt_Text();
    public static txt_Text result_task_uncompleted = new txt_Text();
    /// <summary>
    /// Same rule in the Results section: seven result_task_main_0..6 and six
    /// result_task_figure_0..5 nodes.
    /// </summary>
    public static txt_Text[] result_tasks_main = new txt_Text[7];
    public static txt_Text[] result_task_figures = new txt_Text[6];

    /// <summary>
    /// GetTask1Text indexes this by the integer value of the level's TTaskName, so its 14 slots
    /// must cover every task name that reaches that method; filled from result_task_1_0..13.
    /// </summary>
    public static txt_Text[] result_tasks_1 = new txt_Text[14];
    /// <summary>
    /// Colour words for the BirdsFlyAway task text, indexed by the task's additionalValue.
    /// </summary>
    public static string[] result_task_1_colors = new string[6];

    public static txt_Button result_button_continue = new txt_Button();

    public static txt_Text Map_Title = new txt_Text();

    /// <summary>
    /// Filled from the Messages section, each node named like its field.
    /// </summary>
    public static txt_Message msg_ays_exitgame = new txt_Message();
    public static txt_Message msg_ays_igm_restart = new txt_Message();
    public static txt_Message msg_ays_igm_map = new txt_Message();
    public static txt_Message msg_ays_igm_menu = new txt_Message();
    public static txt_Message msg_ays = new txt_Message();

    public static txt_Message msg_profilescount = new txt_Message();
    public static txt_Message msg_profilename = new txt_Message();
    public static txt_Message msg_profileempty = new txt_Message();
    public static txt_Message msg_noprofiles = new txt_Message();
    public static txt_Button msg_button_continue = new txt_Button();
    public static txt_Button msg_button_yes = new txt_Button();
    public static txt_Button msg_button_no = new txt_Button();
    public static txt_Button msg_button_ok = new txt_Button();
    public static txt_Button msg_button_cancel = new txt_Button();

    /// <summary>
    /// Filled from the InGameMenu section.
    /// </summary>
    public static txt_Button igm_button_continue = new txt_Button();
    public static txt_Button igm_button_restart = new txt_Button();
    public static txt_Button igm_button_options = new txt_Button();
    public static txt_Button igm_button_map = new txt_Button();
    public static txt_Button igm_button_menu = new txt_Button();
    
    /// <summary>
    /// Null until a Tutorial section is parsed; each parse replaces every list with a new one
    /// holding one message per child of the named node.
    /// </summary>
    public static List<txt_Message> tutorial_map;
    public static List<txt_Message> tutorial_match;
    public static List<txt_Message> tutorial_cat2;
    public static List<txt_Message> tutorial_bubble;
    public static List<txt_Message> tutorial_keys;
    public static List<txt_Message> tutorial_keyscolor;
    public static List<txt_Message> tutorial_chains;
    public static List<txt_Message> tutorial_lifts;
    public static List<txt_Message> tutorial_figure;
    public static List<txt_Message> tutorial_boxes;
    public static List<txt_Message> tutorial_wallsandbomba;
    public static List<txt_Message> tutorial_arrows;
    public static List<txt_Message> tutorial_fireworks;
    public static List<txt_Message> tutorial_cat4;
    public static List<txt_Message> tutorial_chainlightning;
    public static List<txt_Message> tutorial_cat5;
    public static List<txt_Message> tutorial_seanestlings;
    public static List<txt_Message> tutorial_cat3;
    public static List<txt_Message> tutorial_cat1;
    public static List<txt_Message> tutorial_fire;
    public static List<txt_Message> tutorial_paint;
    public static List<txt_Message> tutorial_snow;
    public static List<txt_Message> tutorial_crows;
    public static List<txt_Message> tutorial_bounded_crows;
    public static List<txt_Message> tutorial_gates;
    public static List<txt_Message> tutorial_boss;
    public static List<txt_Message> tutorial_logic;
    public static List<txt_Message> tutorial_task_hint_0;

    //credits
    public static List<txt_Credit> credits;
    /// <summary>
    /// Read from button_close in the Credits section; the credit loop skips that node because it
    /// only takes children named credit.
    /// </summary>
    public static txt_Button credits_button_close = new txt_Button();

    //video
    public static txt_Button video_skip = new txt_Button();
    
    //bubbles
    public static txt_Text[] bubbles;

    //--------------------
    public static TextAlignmentOptions Aligment(int iX, int iY)
    {
        // iY picks the row (0 top, 1 middle, 2 bottom) and iX the column (0 left, 1 centre, 2
        // right); for example (2, 0) gives TopRight and (1, 1) gives Center. A value outside 0..2
        // on either axis leaves this TopLeft default.
        TextAlignmentOptions   alignment = TextAlignmentOptions.TopLeft;
        switch (iY)
        {
            case 0:
                switch (iX)
                {
                    case 0: alignment = TextAlignmentOptions.TopLeft; break;
                    case 1: alignment = TextAlignmentOptions.Top; break;
                    case 2: alignment = TextAlignmentOptions.TopRight; break;
                } break;
            case 1:
                switch (iX)
                {
                    case 0: alignment = TextAlignmentOptions.MidlineLeft; break;
                    case 1: alignment = TextAlignmentOptions.Center; break;
                    case 2: alignment = TextAlignmentOptions.MidlineRight; break;
                } break;
            case 2:
                switch (iX)
                {
                    case 0: alignment = TextAlignmentOptions.BottomLeft; break;
                    case 1: alignment = TextAlignmentOptions.Bottom; break;
                    case 2: alignment = TextAlignmentOptions.BottomRight; break;
                } break;
        }
        return alignment;
    }

    /// <summary>
    /// The object must carry a TextMeshPro component. The offset is added to the object's first
    /// local position, so calling this again on one object leaves it in place.
    /// </summary>
    public static void AssignText(GameObject iObject, txt_Text iText) 
    {
        TextMeshPro tmp = iObject.GetComponent<TextMeshPro>();

        tmp.text = iText.text;
        tmp.fontSize = iText.fontSize;
        tmp.characterSpacing = iText.spacing;
        tmp.lineSpacing = iText.leading;
        // The loaders' fallback pair of 1, 1 becomes Center here.
        tmp.alignment = Aligment(iText.alignmentX, iText.alignmentY);
        tmp.enableWordWrapping = iText.wordWrap;

        Transform tr = tmp.transform;
        // The first call for a transform stores its current local position and later calls reuse
        // it. Example: an object at (0, 3, 0) given offset (1, 0) moves to (1, 3, 0); calling
        // again with offset (0, 2) gives (0, 5, 0), not (1, 5, 0). A transform moved by other code
        // after the first call still snaps back to the stored place plus the offset. The table is
        // weakly keyed, so its entries do not keep transforms alive.
        Vector3 place = textPlaces.GetValue(tr, t => new StrongBox<Vector3>(t.localPosition)).Value;
        tr.localPosition = place + new Vector3(iText.offSet.x, iText.offSet.y, 0f);
    }

    /// <summary>
    /// Copies each of the eight fields of textB onto textA; GetTask1Text uses it to fill a fresh
    /// txt_Text before rewriting its text.
    /// </summary>
    public static void AssignText(ref txt_Text textA, txt_Text textB) {
        textA.text =        textB.text;
        textA.fontSize =    textB.fontSize;
        textA.spacing =     textB.spacing;
        textA.leading =     textB.leading;
        textA.alignmentX =  textB.alignmentX;
        textA.alignmentY =  textB.alignmentY;
        textA.wordWrap =    textB.wordWrap;
        textA.offSet =      textB.offSet;
    }

    /// <summary>
    /// Maps Russian, German, French and Spanish system languages to ru, de, fr and es and every
    /// other language to en; a non-empty s_Common.debugLanguage replaces the result whatever the
    /// system language is.
    /// </summary>
    private static string GetLocalizationFileName()
    {
        string retVal = "en";
        if (Application.systemLanguage == SystemLanguage.Russian) { retVal = "ru"; }
        else if (Application.systemLanguage == SystemLanguage.German) { retVal = "de"; }
        else if (Application.systemLanguage == SystemLanguage.French) { retVal = "fr"; }
        else if (Application.systemLanguage == SystemLanguage.Spanish) { retVal = "es"; };

        if (s_Common.debugLanguage != string.Empty) { retVal = s_Common.debugLanguage; }

        return retVal;
    }

    public static void LoadTexts() 
    {
        // Loads a TextAsset from a Resources folder, for example tData/Common/de on a German
        // system.
        TextAsset asset = (TextAsset)Resources.Load("tData/Common/" + GetLocalizationFileName());
        LoadTextsFrom(asset.text);

        // Runs second so an external Text.xml wins: sections present there are read again and
        // replace the built-in values, while sections it lacks keep what the resource gave.
        if (s_Common.loadLocalizationFromExternalFile ) LoadFromExternalFile();
    }

    public static void LoadTextsFrom(string iText) 
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver the parser does not fetch external DTDs or entities named in the text.
        doc.XmlResolver = null;
        doc.LoadXml(iText);

        XmlNode rootNode;

        // Takes the second top-level node as the root, so the text must carry exactly one node,
        // such as an XML declaration, ahead of the root element.
        rootNode = doc.ChildNodes[1];
        // Each direct child of the root is matched by name; unknown names are skipped, and a name
        // that appears twice is read twice, the later one winning.
        for (int iRootNode = 0; iRootNode < rootNode.ChildNodes.Count; iRootNode++) {
            XmlNode node = rootNode.ChildNodes[iRootNode];

            if (node.Name == "Words")
            {
                Default_Player_Name = F.TryParseString(node.SelectSingleNode("Default_Player_Name").Attributes["string"]);
            }
            else if (node.Name == "MainMenu")
            {
                // SelectSingleNode returns null for an absent child and Load reads its attributes
                // without a check, so every node named in a section must be present.
                Load(node.SelectSingleNode("Start_button"), ref MM_Start_button);
                Load(node.SelectSingleNode("Options_button"), ref MM_Options_button);
                Load(node.SelectSingleNode("Exit_button"), ref MM_Exit_button);

                Load(node.SelectSingleNode("Welcome_message_1"), ref MM_Welcome_message_1);
                Load(node.SelectSingleNode("Welcome_message_2"), ref MM_Welcome_message_2);
            }
            else if (node.Name == "Options")
            {
                Load(node.SelectSingleNode("Options_Title"), ref Options_Title);
                Load(node.SelectSingleNode("Options_Music_Volume"), ref Options_Music_Volume);
                Load(node.SelectSingleNode("Options_SoundFx_Volume"), ref Options_SoundFx_Volume);
                Load(node.SelectSingleNode("Options_Tutorial"), ref Options_Tutorial);
                Load(node.SelectSingleNode("Options_Fullscreen"), ref Options_Fullscreen);
                Load(node.SelectSingleNode("Options_Cursor"), ref Options_Cursor);
                Load(node.SelectSingleNode("Options_Credits_button"), ref Options_Credits_button);
            }
            
            else if (node.Name == "Awards")
            {
                Load(node.SelectSingleNode("Awards_Title"), ref Awards_Title);

                // The fixed count of 10 matches the length of both Awards arrays.
                for (int i = 0; i < 10; i++ )
                {
                    Awards_Names[i] = new txt_Text();
                    Load(node.SelectSingleNode("Awards_Name_" + i), ref Awards_Names[i]);
                    Awards_Texts[i] = new txt_Text();
                    Load(node.SelectSingleNode("Awards_Text_" + i), ref Awards_Texts[i]);
                }
            }
                
            else if (node.Name == "ChoosePlayer")
            {
                Load(node.SelectSingleNode("cp_Title"),		ref ChoosePlayer_Title);
                Load(node.SelectSingleNode("cp_Create_Button"), ref ChoosePlayer_Create_button);
                Load(node.SelectSingleNode("cp_Choose_Button"), ref ChoosePlayer_Choose_button);
                Load(node.SelectSingleNode("cp_Delete_Button"), ref ChoosePlayer_Delete_button);
                Load(node.SelectSingleNode("en_Title"),		    ref EnterName_Title);

            }

            else if (node.Name == "Interface")
            {
                Load(node.SelectSingleNode("level_title"),    ref level_title);
            }

            else if (node.Name == "Results")
            {
                Load(node.SelectSingleNode("result_award"), ref result_award);
                Load(node.SelectSingleNode("result_boss_not_defeated"), ref result_boss_not_defeated);
                Load(node.SelectSingleNode("result_task_completed"), ref result_task_completed);
                Load(node.SelectSingleNode("result_gameover"), ref result_gameover);
                Load(node.SelectSingleNode("result_task_uncompleted"), ref result_task_uncompleted);

                // Counts come from the arrays, so resizing an array changes which numbered nodes
                // are read.
                int count = result_tasks_main.Length;
                for (int i = 0; i < count; i++) {
                    result_tasks_main[i] = new txt_Text();
                    Load(node.SelectSingleNode("result_task_main_" + i), ref result_tasks_main[i]);
                }

                count = result_task_figures.Length;
                for (int i = 0; i < count; i++) {
                    result_task_figures[i] = new txt_Text();
                    Load(node.SelectSingleNode("result_task_figure_" + i), ref result_task_figures[i]);
                }

                count = result_tasks_1.Length;
                for (int i = 0; i < count; i++) {
                    result_tasks_1[i] = new txt_Text();
                    Load(node.SelectSingleNode("result_task_1_" + i), ref result_tasks_1[i]);
                }

                for (int i = 0; i < 6; i++) {
                    // Node names are 1-based while slots are 0-based: result_task_1_color_1 fills
                    // slot 0, the slot GetTask1Text uses when additionalValue is 0.
                    result_task_1_colors[i] = F.TryParseString(node.SelectSingleNode("result_task_1_color_"+(i+1)).Attributes["string"]);
                }

                Load(node.SelectSingleNode("result_button_continue"), ref result_button_continue);
            }

            else if (node.Name == "Popup")
            {
                int count = popup_task_main.Length;
                for (int i = 0; i < count; i++) {
                    popup_task_main[i] = new txt_Text();
                    Load(node.SelectSingleNode("popup_task_main_" + i), ref popup_task_main[i]);
                }

                count = popup_task_figures.Length;
                for (int i = 0; i < count; i++) {
                    popup_task_figures[i] = new txt_Text();
                    Load(node.SelectSingleNode("popup_task_figure_" + i), ref popup_task_figures[i]);
                }
            }

            else if (node.Name == "Map")
            {
                Load(node.SelectSingleNode("Map_Title"), ref Map_Title);
            }
            
            else if (node.Name == "Messages")
            {
                Load(node.SelectSingleNode("msg_ays_exitgame"), ref msg_ays_exitgame);
                Load(node.SelectSingleNode("msg_ays_igm_restart"), ref msg_ays_igm_restart);
                Load(node.SelectSingleNode("msg_ays_igm_map"), ref msg_ays_igm_map);
                Load(node.SelectSingleNode("msg_ays_igm_menu"), ref msg_ays_igm_menu);
                Load(node.SelectSingleNode("msg_ays"), ref msg_ays);

                Load(node.SelectSingleNode("msg_profilescount"), ref msg_profilescount);
                Load(node.SelectSingleNode("msg_profilename"), ref msg_profilename);
                Load(node.SelectSingleNode("msg_profileempty"), ref msg_profileempty);
                Load(node.SelectSingleNode("msg_noprofiles"), ref msg_noprofiles);
                Load(node.SelectSingleNode("msg_button_continue"), ref msg_button_continue);
                Load(node.SelectSingleNode("msg_button_yes"), ref msg_button_yes);
                Load(node.SelectSingleNode("msg_button_no"), ref msg_button_no);
                Load(node.SelectSingleNode("msg_button_ok"), ref msg_button_ok);
                Load(node.SelectSingleNode("msg_button_cancel"), ref msg_button_cancel);
            }

            else if (node.Name == "InGameMenu")
            {
                Load(node.SelectSingleNode("igm_button_continue"), ref igm_button_continue);
                Load(node.SelectSingleNode("igm_button_restart"), ref igm_button_restart);
                Load(node.SelectSingleNode("igm_button_options"), ref igm_button_options);
                Load(node.SelectSingleNode("igm_button_map"), ref igm_button_map);
                Load(node.SelectSingleNode("igm_button_menu"), ref igm_button_menu);
            }

            else if (node.Name == "Dialogs")
            {
                // Rebuilds txt_dialogs with one slot per child of Dialogs; slot i belongs to the
                // i-th child and holds that child's strings in document order.
                int lCount = node.ChildNodes.Count;
                txt_dialogs = new List<txt_DialogString>[lCount];

                for (int i = 0; i < lCount; i++)
                {
                    XmlNode char_node = node.ChildNodes[i];
                    int strCount = char_node.ChildNodes.Count;

                    for (int j = 0; j < strCount; j++)
                    {
                        txt_DialogString txt = new txt_DialogString();
                        Load(char_node.ChildNodes[j], ref txt);

                        // A list is made only when a child has at least one string, so a child
                        // with no children leaves its slot null.
                        if ( txt_dialogs[i] == null ){ txt_dialogs[i] = new List<txt_DialogString>(); };
                        txt_dialogs[i].Add( txt );
                    }                
                }
            }

            else if ( node.Name == "Tutorial" )
            {
                // Each call replaces the named list with a new one holding one message per child
                // of that node.
                Load(node.SelectSingleNode("tutorial_map"), ref tutorial_map);
                Load(node.SelectSingleNode("tutorial_match"), ref tutorial_match);
                Load(node.SelectSingleNode("tutorial_cat2"), ref tutorial_cat2);
                Load(node.SelectSingleNode("tutorial_bubble"), ref tutorial_bubble);
                Load(node.SelectSingleNode("tutorial_keys"), ref tutorial_keys);
                Load(node.SelectSingleNode("tutorial_keyscolor"), ref tutorial_keyscolor);
                Load(node.SelectSingleNode("tutorial_chains"), ref tutorial_chains);
                Load(node.SelectSingleNode("tutorial_lifts"), ref tutorial_lifts);
                Load(node.SelectSingleNode("tutorial_figure"), ref tutorial_figure);
                Load(node.SelectSingleNode("tutorial_boxes"), ref tutorial_boxes);
                Load(node.SelectSingleNode("tutorial_wallsandbomba"), ref tutorial_wallsandbomba);
                Load(node.SelectSingleNode("tutorial_arrows"), ref tutorial_arrows);
                Load(node.SelectSingleNode("tutorial_fireworks"), ref tutorial_fireworks);
                Load(node.SelectSingleNode("tutorial_cat4"), ref tutorial_cat4);
                Load(node.SelectSingleNode("tutorial_chainlightning"), ref tutorial_chainlightning);
                Load(node.SelectSingleNode("tutorial_cat5"), ref tutorial_cat5);
                Load(node.SelectSingleNode("tutorial_seanestlings"), ref tutorial_seanestlings);
                Load(node.SelectSingleNode("tutorial_cat3"), ref tutorial_cat3);
                Load(node.SelectSingleNode("tutorial_cat1"), ref tutorial_cat1);
                Load(node.SelectSingleNode("tutorial_fire"), ref tutorial_fire);
                Load(node.SelectSingleNode("tutorial_paint"), ref tutorial_paint);
                Load(node.SelectSingleNode("tutorial_snow"), ref tutorial_snow);
                Load(node.SelectSingleNode("tutorial_crows"), ref tutorial_crows);
                Load(node.SelectSingleNode("tutorial_bounded_crows"), ref tutorial_bounded_crows);
                Load(node.SelectSingleNode("tutorial_gates"), ref tutorial_gates);
                Load(node.SelectSingleNode("tutorial_boss"), ref tutorial_boss);
                Load(node.SelectSingleNode("tutorial_logic"), ref tutorial_logic);
                Load(node.SelectSingleNode("tutorial_task_hint_0"), ref tutorial_task_hint_0);
            }

            else if (node.Name == "Credits")
            {
                Load(node.SelectSingleNode("button_close"), ref credits_button_close);

                // Rebuilt on each parse from the children named credit only, in document order.
                credits = new List<txt_Credit>();
                int credNodeCount = node.ChildNodes.Count;
                for (int i = 0; i < credNodeCount; i++ )
                {
                    if( node.ChildNodes[i].Name == "credit")
                    {
                        txt_Credit credit = new txt_Credit();
                        Load(node.ChildNodes[i], ref credit);
                        credits.Add(credit);
                    }
                }
            }

            else if (node.Name == "Video")
            {
                Load(node.SelectSingleNode("video_skip"), ref video_skip);
            }

            else if (node.Name == "Bubbles")
            {
                // Resized to the number of children, each child read as a txt_Text in order.
                int bubNodeCount = node.ChildNodes.Count;
                bubbles = new txt_Text[bubNodeCount];
                for (int i = 0; i < bubNodeCount; i++ )
                {
                    bubbles[i] = new txt_Text();
                    Load(node.ChildNodes[i], ref bubbles[i]);
                }
            }
        }

        textWereLoaded = true;
    }

    public static void LoadFromExternalFile() 
    {
        // Looks for Localization/Text.xml in the parent folder of Application.dataPath.
        string localisationFolder = Application.dataPath + "/..//Localization";
        string filePath = localisationFolder + "/Text.xml";

        // A missing file is skipped silently, leaving the resource texts in place.
        if ( System.IO.File.Exists(filePath) ) {
            string s = System.IO.File.ReadAllText(filePath);

            LoadTextsFrom(s);
        }
    }

    //macros =================

    //text
    private static void Load(XmlNode iNode, ref txt_Text iVar)
    {
        // The text is an attribute of the node itself; everything else comes from its parameters
        // child, which must exist.
        iVar.text           = F.TryParseString(  iNode.Attributes["text"] );

        XmlNode parameters = iNode.SelectSingleNode("parameters");
        // Fallbacks match txt_Text_Empty: size 6, no spacing or leading, centred (1, 1), wrapping
        // on, and a zero offset read from an OffSet element rather than an attribute.
        iVar.fontSize       = F.TryParseFloat(   parameters.Attributes["fontSize"],  6f);
        iVar.spacing        = F.TryParseFloat(   parameters.Attributes["spacing"],  0f);
        iVar.leading        = F.TryParseFloat(   parameters.Attributes["leading"],   0f);
        iVar.alignmentX     = F.TryParseInt(     parameters.Attributes["alignmentX"], 1);
        iVar.alignmentY     = F.TryParseInt(     parameters.Attributes["alignmentY"], 1);
        iVar.wordWrap       = F.TryParseBool(    parameters.Attributes["wordWrap"], true);
        iVar.offSet         = F.TryParseVector2( parameters.SelectSingleNode("OffSet"), new Vector2(0, 0));
    }

    private static void Load(XmlNode iNode, ref txt_Message iVar)
    {
        iVar.text           = F.TryParseString(  iNode.Attributes["text"]);

        XmlNode parameters = iNode.SelectSingleNode("parameters");
        // Message fields are the text fields plus Template, defaulting to 3, and a Scale element,
        // defaulting to 2, 2.
        iVar.template       = F.TryParseInt(     parameters.Attributes["Template"],      3);
        iVar.fontSize       = F.TryParseFloat(   parameters.Attributes["fontSize"],      6f);
        iVar.spacing        = F.TryParseFloat(   parameters.Attributes["spacing"],       0f);
        iVar.leading        = F.TryParseFloat(   parameters.Attributes["leading"],       0f);
        iVar.alignmentX     = F.TryParseInt(     parameters.Attributes["alignmentX"],    1);
        iVar.alignmentY     = F.TryParseInt(     parameters.Attributes["alignmentY"],    1);
        iVar.wordWrap       = F.TryParseBool(    parameters.Attributes["wordWrap"], true);
        iVar.scale          = F.TryParseVector2( parameters.SelectSingleNode("Scale"),   new Vector2(2f, 2f));
        iVar.offSet         = F.TryParseVector2( parameters.SelectSingleNode("OffSet"),  new Vector2(0, 0));
    }

    private static void Load(XmlNode iNode, ref List<txt_Message> iVar)
    {
        // Replaces iVar with a new list instead of appending, reading every child of iNode as a
        // message in order; a node with no children yields an empty list.
        int mCount = iNode.ChildNodes.Count;

        iVar = new List<txt_Message>();
        for (int i = 0; i < mCount; i++)
        {
            txt_Message message = new txt_Message();
            Load(iNode.ChildNodes[i], ref message);
            iVar.Add(message);
        }
    }

    //button
    private static void Load(XmlNode iNode, ref txt_Button iVar)
    {
        iVar.text           = F.TryParseString(iNode.Attributes["text"]);

        XmlNode parameters = iNode.SelectSingleNode("parameters");
        iVar.template       = F.TryParseInt(     parameters.Attributes["Template"],      3);
        iVar.fontSize       = F.TryParseFloat(   parameters.Attributes["fontSize"],      6f);
        iVar.spacing        = F.TryParseFloat(   parameters.Attributes["spacing"],       0f);
        iVar.leading        = F.TryParseFloat(   parameters.Attributes["leading"],       0f);
        iVar.alignmentX     = F.TryParseInt(     parameters.Attributes["alignmentX"],    1);
        iVar.alignmentY     = F.TryParseInt(     parameters.Attributes["alignmentY"],    1);
        iVar.wordWrap       = F.TryParseBool(    parameters.Attributes["wordWrap"], true);
        iVar.scale          = F.TryParseVector2( parameters.SelectSingleNode("Scale"),       new Vector2(2f, 2f));
        // Buttons add textScale, defaulting to 0.5, 0.5, on top of the message fields.
        iVar.textScale      = F.TryParseVector2( parameters.SelectSingleNode("textScale"),   new Vector2(.5f, .5f));
        iVar.offSet         = F.TryParseVector2( parameters.SelectSingleNode("OffSet"),      new Vector2(0, 0));
    }

    //dialog string
    private static void Load(XmlNode iNode, ref txt_DialogString iVar)
    {
        iVar.text           = F.TryParseString(  iNode.Attributes["text"]);

        // Dialog strings read a capitalised Parameters child, unlike the other loaders, and XML
        // names are case-sensitive, so the spelling must match.
        XmlNode parameters  = iNode.SelectSingleNode("Parameters");
        // character, voice and direction default to 0 and speakSpeed to 1; the text fallbacks are
        // larger here, font size 20 and spacing 1.7.
        iVar.character      = F.TryParseInt(     parameters.Attributes["character"],     0);
        iVar.voice          = F.TryParseInt(     parameters.Attributes["voice"],         0);
        iVar.direction      = F.TryParseInt(     parameters.Attributes["direction"],     0);
        iVar.speakSpeed     = F.TryParseFloat(   parameters.Attributes["speakSpeed"],    1f);
        
        iVar.fontSize       = F.TryParseFloat(   parameters.Attributes["fontSize"],     20f);
        iVar.spacing        = F.TryParseFloat(   parameters.Attributes["spacing"],      1.7f);
        iVar.leading        = F.TryParseFloat(   parameters.Attributes["leading"],      0f);
        iVar.alignmentX     = F.TryParseInt(     parameters.Attributes["alignmentX"],   1);
        iVar.alignmentY     = F.TryParseInt(     parameters.Attributes["alignmentY"],   1);
        iVar.wordWrap       = F.TryParseBool(    parameters.Attributes["wordWrap"], true);
    }

    //credit
    private static void Load(XmlNode iNode, ref txt_Credit iVar)
    {
        // The title is an attribute of the credit node; each child then adds one name from its
        // string attribute, in order.
        iVar.title          = F.TryParseString(  iNode.Attributes["title"]);

        int nCount          = iNode.ChildNodes.Count;
        iVar.names          = new List<string>();
        for (int i = 0; i < nCount; ++i)
        {
            iVar.names.Add(iNode.ChildNodes[i].Attributes["string"].Value);
        }
    }

    public static txt_Text GetTask1Text()
    {
        // Reads the current level's task through s_Level.instance, which must be set when this is
        // called.
        var sLevel = s_Level.instance;
        var sLevelOpt = sLevel.sLevOpt;
        txt_Text txt = new txt_Text();

        TTaskName taskName = sLevelOpt.task.name;
        int nameAsInt = (int)taskName;


        // The template is copied into the fresh txt, so the formatting below rewrites txt and
        // leaves the shared result_tasks_1 entry as loaded.
        AssignText(ref txt, result_tasks_1[nameAsInt]);

        // These task names use their template text unchanged.
        if (taskName == TTaskName.NoNewObjects || 
            taskName == TTaskName.DestroyWalls || 
            taskName == TTaskName.BoundedBirds || 
            taskName == TTaskName.NoBonuses || 
            taskName == TTaskName.Crows || 
            taskName == TTaskName.OnlyMatch3 || 
            taskName == TTaskName.OnlyMatch4 || 
            taskName == TTaskName.NoJumpCats )

        { //text without format
            txt.text = result_tasks_1[nameAsInt].text; }

        else if (
            taskName == TTaskName.Moves || 
            taskName == TTaskName.MatchCats || 
            taskName == TTaskName.ClearField || 
            taskName == TTaskName.FigureMoves || 
            taskName == TTaskName.FigureMoves ) //text with 1 int var
        { 
            // Templates for this group hold one placeholder {0}; for example, a template "Make {0}
            // moves" with task.value 25 becomes "Make 25 moves".
            txt.text = string.Format(txt.text, sLevelOpt.task.value); 
        }

        else if (taskName == TTaskName.BirdsFlyAway) //text with int and color string
        {
            // {0} gets task.value and {1} the colour word chosen by additionalValue, which must
            // fall in 0..5 for the six colour slots.
            txt.text = string.Format(txt.text, sLevelOpt.task.value , result_task_1_colors[sLevelOpt.task.additionalValue]);
        }


        // Task names outside the three groups keep the copied template unformatted; every result
        // is forced to alignment (0, 1), which Aligment turns into MidlineLeft.
        txt.alignmentX = 0;
        txt.alignmentY = 1;
        return txt;
    }

    /// <summary>
    /// Unity runs this once when the game starts, with no object in a scene, so LoadTexts fills the
    /// static fields and sets textWereLoaded.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void OnRuntimeMethodLoad()
    {
        LoadTexts(); //Load all text
    }
}
