// The objects that every scene has: UI root, curtains, snap overlay, toasts, dialogs, parrot.
using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// Builders for the shared UI pieces; each takes the root returned by UI() and hangs its
    /// objects under it.
    /// </summary>
    static class Common
    {
        // The NGUI root with its camera.
        public static Transform UI()
        {
            Transform ui = Go<UIRoot>("UI Root").transform;
            var cam = Go<Camera>("Camera", ui);
            cam.orthographic = true;
            cam.gameObject.AddComponent<UICamera>();
            // The snap overlay starts fully transparent.
            Go<UIPanel>("SnapOverlayPanel", ui).alpha = 0;
            var curtains = Go<Curtains>("Curtains", ui);
            curtains.gameObject.AddComponent<UISprite>();
            Label("Label", curtains.transform);
            return ui;
        }

        public static LabelToastCreator Toasts(Transform ui)
        {
            var toasts = Go<LabelToastCreator>("Toasts", ui);
            toasts.ToastPrefab = Prefabs.Toast;
            return toasts;
        }

        // Dialogs with the OK/Cancel dialog, parked off screen at x = 1200 until shown.
        public static Dialogs Dialogs(Transform ui)
        {
            var dialogs = Go<Dialogs>("Dialogs", ui);
            // The chained assignment stores the same dialog in Dialogs.okCancel and in ok.
            var ok = dialogs.okCancel = Go<OKCancelDialog>("OKCancelDialog", dialogs.transform, 1200);
            ok.messageText = Label("Message", ok.transform);
            // Each label is made a child of its button, and the button targets the dialog's onYes
            // or onCancel.
            ok.okButtonLabel = Label("Label", Button("Yes", ok.transform, ok, "onYes").transform);
            ok.cancelButtonLabel = Label("Label", Button("No", ok.transform, ok, "onCancel").transform);
            return dialogs;
        }

        // The parrot: hidden until shown; its blockers cover the scene behind.
        public static ParrotDialog Parrot(Transform ui)
        {
            var parrot = Go<ParrotDialog>("Parrot", ui);
            // A transparent panel together with SetActive(false) below keeps the parrot unseen
            // until it is shown.
            parrot.gameObject.AddComponent<UIPanel>().alpha = 0;
            parrot.mySprite = Sprite("Image", parrot.transform);
            parrot.myLabel = Label("Text", parrot.transform);
            parrot.myCenteredLabel = Label("CenteredText", parrot.transform);
            Button("OK", parrot.transform, parrot, "OnOk");
            // The blockers are made under ui rather than under the parrot, so deactivating the
            // parrot does not deactivate them.
            parrot.SceneBlocker = Blocker("SceneBlocker", ui);
            parrot.ScenePartialBlocker = Blocker("ScenePartialBlocker", ui);
            parrot.gameObject.SetActive(false);
            return parrot;
        }

        static BackBlocker Blocker(string name, Transform ui)
        {
            var blocker = Go<BackBlocker>(name, ui);
            blocker.gameObject.AddComponent<UIPanel>();
            // The BoxCollider on the Blocker child is what catches touches meant for the scene
            // behind.
            blocker.Blocker = Go("Blocker", blocker.transform);
            blocker.Blocker.AddComponent<BoxCollider>();
            return blocker;
        }
    }
}
