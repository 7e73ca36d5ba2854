// The title: main menu, first-run name box, profile editor, settings, credits, exit; the welcome bar at the bottom.
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static partial void Title()
        {
            Transform ui = Common.UI();
            var bg = Go<UITexture>("Background", ui);
            bg.mainTexture = new Texture2D(1024, 768) { name = "TitleBackground" };
            bg.gameObject.AddComponent<fullScreenTextureSetter>();
            var clouds = Go<UITexture>("Clouds", ui, 0, 250);
            clouds.mainTexture = new Texture2D(1024, 256) { name = "Clouds" };
            clouds.gameObject.AddComponent<ScrollTexture>();
            Label("Logo", ui, "Match 3").transform.localPosition = new Vector3(0, 250, 0);
            // The hide marker is 1200 to the left; the show marker is at the origin. Both the menu
            // and the name box use these markers.
            var hide = Go("HidePos", ui, -1200);
            var show = Go("ShowPos", ui);
            var dialogs = Common.Dialogs(ui);
            var ok = dialogs.okCancel;
            var cursor = new Texture2D(32, 32) { name = "cursor" };

            // The main menu sits under Dialogs: the exit button finds them in its parents.
            var menu = Go<MenuMover>("Menu", dialogs.transform).Set("showPos", show).Set("hidePos", hide);
            // The four menu buttons are spaced 80 apart: y 120, 40, −40 and −120.
            var play = TitleButton("Play", menu.transform, 0, 120).gameObject.AddComponent<ToScene>();
            play.CurrentScene = ScreenFlow.Scenes.TitleScene;
            play.TargetScene = ScreenFlow.Scenes.MapScene;
            var options = TitleButton("Options", menu.transform, 0, 40).gameObject.AddComponent<OptionsButton>();
            var creditsButton = TitleButton("Credits", menu.transform, 0, -40);
            TitleButton("Exit", menu.transform, 0, -120).gameObject.AddComponent<ExitButton>();

            // The welcome bar: its box slides up into place; the change-user button rides on it.
            var nameBar = Go("WelcomeBar", ui, 300, -330);
            var welcome = Go<LabelNameSet>("Welcome", nameBar.transform, 0, -100);
            welcome.Set("welcomeLabel", welcome.gameObject.AddComponent<UILabel>());
            // The change-user button is a child of the welcome label, so it moves with it.
            var change = TitleButton("ChangeUser", welcome.transform, 150, 0).gameObject.AddComponent<UserChangeButton>();

            // The name box slides in from the hide marker over the menu's place; it holds the first-run and edit dialogs.
            var box = Go<InputBoxMover>("InputBox", ui, -1200).Set("mainMenu", menu.gameObject).Set("hidePos", hide);
            var first = Go("firstUserDialog", box.transform);
            Label("Prompt", first.transform, "Please enter your name");
            var firstTime = Go<FirstTimeUser>("FirstTimeUser", ui);
            // Pressing Enter in the input and clicking OK call the same SubmitButtonPressed
            // handler.
            var nameInput = TitleInput("NameInput", first.transform, 0, -60, firstTime, "SubmitButtonPressed");
            TitleButton("OK", first.transform, 0, -140, firstTime, "SubmitButtonPressed");

            var edit = Go<EditUsers>("editUserDialog", box.transform);
            var list = Go<UIPanel>("List", edit.transform, 0, 150);
            var add = Go<AddNewUser>("NewUser", edit.transform);
            // The edit dialog's confirmation dialog is the shared okCancel dialog from
            // Common.Dialogs.
            edit.Set("mainMenu", menu).Set("editMenu", box).Set("instantiateUser", Prefabs.UserLabel.gameObject).Set("scrollPanel", list.gameObject)
                .Set("bottomBar", welcome).Set("NewUserDialog", add).Set("confirmationDialog", ok);
            TitleButton("Add", edit.transform, -150, -200, edit, "AddButtonPressed");
            TitleButton("Select", edit.transform, -50, -200, edit, "SwitchButtonPressed");
            // The Delete button is kept because the first-run handler receives it below as
            // confirmDelete.
            var delete = TitleButton("Delete", edit.transform, 50, -200, edit, "DeleteButtonPressed");
            TitleButton("Done", edit.transform, 150, -200, edit, "DoneButtonPressed");
            var note = Label("Notification", add.transform);
            note.alpha = 0;
            add.Set("descriptionText", Label("Description", add.transform, "Enter a new user name")).Set("inputBox", TitleInput("Input", add.transform, 0, -60, add, "SubmitPressed"))
                .Set("userList", edit).Set("bottomBar", welcome).Set("notification", note).Set("relaxedOrTimed", ok);
            TitleButton("OK", add.transform, -80, -140, add, "SubmitPressed");
            TitleButton("Cancel", add.transform, 80, -140, add, "CancelPressed");
            // The add, edit and first-run dialogs start inactive, while the box that holds them
            // stays active.
            add.gameObject.SetActive(false);
            edit.gameObject.SetActive(false);
            first.SetActive(false);

            // Settings and credits are parked to the right and slide to the centre when shown.
            var settings = Go<SettingsMenu>("Settings", ui, 1200);
            var music = TitleSlider("Music", settings.transform, 80, settings, "MusicChanged");
            var sound = TitleSlider("Sound", settings.transform, 20, settings, "SoundChanged");
            // GetChild(0) relies on the Thumb sprite being the first child TitleSlider adds to
            // each slider.
            settings.Set("OKButton", TitleButton("OK", settings.transform, 0, -200, settings, "OnOK").gameObject)
                .Set("musicThumb", music.transform.GetChild(0).gameObject).Set("soundThumb", sound.transform.GetChild(0).gameObject)
                .Set("mainMenu", menu).Set("backBar", change.gameObject).Set("inputDialog", box).Set("musicSlider", music).Set("soundSlider", sound)
                .Set("showCursor", TitleToggle("Cursor", settings.transform, -40, settings, "OnToggleCustomCursor"))
                .Set("fullScreen", TitleToggle("FullScreen", settings.transform, -80, settings, "OnToggleFullScreen")).Set("CustomCursor", cursor);
            // The Tips toggle is not handed to the settings object; it is linked only through its
            // change handler.
            TitleToggle("Tips", settings.transform, -120, settings, "OnToggleShowTips");
            options.Set("titleMenu", menu).Set("ourSettings", settings);
            box.Set("settingsDialog", settings);

            // The credits panel is parked 1200 above the centre.
            var credits = Go<Credits>("CreditsPanel", ui, 0, 1200);
            var creditList = Label("List", credits.transform, "Design\nProgramming\nArt\nMusic\n\nThanks for playing!");
            creditList.transform.localPosition = new Vector3(0, -300, 0);
            credits.Set("list", creditList.gameObject);
            // The credits button was built with no target because the panel did not exist yet. Its
            // click handler is added here.
            creditsButton.onClick.Add(new EventDelegate(credits, "doShow"));
            TitleButton("Back", credits.transform, 0, -330, credits, "doHide");

            // The first-run handler is wired last because it refers to objects created throughout
            // this method.
            firstTime.Set("inputText", nameInput).Set("nameBoxContainer", box.gameObject).Set("UIContainer", menu.gameObject).Set("nameBar", nameBar)
                .Set("WelcomeLabel", welcome.gameObject).Set("firstUserDialog", first).Set("editUserDialog", edit.gameObject).Set("hidePos", hide)
                .Set("inputBox", box).Set("confirmDelete", delete.gameObject).Set("relaxedOrTimed", ok);
            change.Set("ourBar", nameBar).Set("editBox", box).Set("firstUserDialog", first).Set("editUserDialog", edit.gameObject).Set("mainMenu", menu);
            // The toasts and parrot are added at the end, and their return values are not used.
            Common.Toasts(ui);
            Common.Parrot(ui);
        }

        // A labelled button that clicks with a sound.
        static UIButton TitleButton(string name, Transform parent, float x, float y, MonoBehaviour target = null, string method = null)
        {
            var b = Button(name, parent, target, method);
            b.transform.localPosition = new Vector3(x, y, 0);
            Label("Label", b.transform, name);
            // This first sound keeps its default trigger. The second one below is switched to
            // OnMouseOver, so one button carries both sounds.
            b.gameObject.AddComponent<SM_UI_PlaySound>().audioClip = new AudioClip { name = "UI_Click" };
            var hover = b.gameObject.AddComponent<SM_UI_PlaySound>();
            hover.audioClip = new AudioClip { name = "UI_Hover" };
            hover.trigger = SM_UI_PlaySound.Trigger.OnMouseOver;
            return b;
        }

        // A name box: Enter submits; an empty or taken name flashes it red.
        static UIInput TitleInput(string name, Transform parent, float x, float y, MonoBehaviour target, string method)
        {
            var input = Go<UIInput>(name, parent, x, y);
            input.gameObject.AddComponent<UISprite>().spriteName = "NameBox";
            input.gameObject.AddComponent<BoxCollider>();
            input.label = Label("Label", input.transform);
            input.onSubmit.Add(new EventDelegate(target, method));
            // The colour tween is disabled so it does not run at start. Once enabled, it fades
            // from red to white over 0.5 seconds.
            var flash = input.gameObject.AddComponent<TweenColor>();
            flash.from = Color.red;
            flash.to = Color.white;
            flash.duration = 0.5f;
            flash.enabled = false;
            return input;
        }

        static UISlider TitleSlider(string name, Transform parent, float y, MonoBehaviour target, string method)
        {
            // Sliders are centred at x 0; only their height varies.
            var slider = Go<UISlider>(name, parent, 0, y);
            slider.gameObject.AddComponent<BoxCollider>();
            Sprite("Thumb", slider.transform, "SliderThumb");
            slider.onChange.Add(new EventDelegate(target, method));
            return slider;
        }

        static UIToggle TitleToggle(string name, Transform parent, float y, MonoBehaviour target, string method)
        {
            // Toggles are centred at x 0 and carry a Tick sprite as their check mark.
            var toggle = Go<UIToggle>(name, parent, 0, y);
            toggle.gameObject.AddComponent<BoxCollider>();
            Sprite("Check", toggle.transform, "Tick");
            toggle.onChange.Add(new EventDelegate(target, method));
            return toggle;
        }
    }
}
