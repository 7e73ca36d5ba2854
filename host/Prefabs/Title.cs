// The title's prefabs: the user label of the profile list.
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Prefabs
    {
        public static UserEditLabel UserLabel;

        static partial void Title()
        {
            UserLabel = Go<UserEditLabel>("UserLabel");
            // Font size 40.
            UserLabel.gameObject.AddComponent<UILabel>().fontSize = 40;
            UserLabel.gameObject.AddComponent<UIButton>();
            UserLabel.gameObject.AddComponent<BoxCollider>();
            // Only the name of the click clip is set; the sound script gets a clip named UI_Click.
            UserLabel.gameObject.AddComponent<SM_UI_PlaySound>().audioClip = new AudioClip { name = "UI_Click" };
        }
    }
}
