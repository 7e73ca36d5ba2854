// Prefabs of the map and the cove: the shop bar's item and the sparkle particles.
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Prefabs
    {
        public static ShopItem ShopItem;
        public static ParticleSystem Sparkle;

        static partial void Shop()
        {
            Sparkle = Particles("Sparkle");
            // The sprite takes the touch and relays its hover to the item, whose first child glows.
            ShopItem = Go<ShopItem>("ShopItem");
            ShopItem.gameObject.AddComponent<ChildSpriteGlow>();
            ShopItem.myGlow = Sprite("Glow", ShopItem.transform);
            ShopItem.myGlow.alpha = 0;
            ShopItem.mySprite = Button("Sprite", ShopItem.transform, ShopItem, "DoOnClick").gameObject.AddComponent<UISprite>();
            ShopItem.mySprite.gameObject.AddComponent<NotifyParentOnHover>();
            ShopItem.myLabel = Label("Label", ShopItem.transform);
        }

        // A one-shot particle system drawn above the UI.
        public static ParticleSystem Particles(string name, Transform parent = null)
        {
            var ps = Go<ParticleSystem>(name, parent);
            ps.playOnAwake = ps.loop = false;
            ps.duration = ps.startLifetime = 0.5f;
            ps.gameObject.AddComponent<Renderer>().material.name = name;
            ps.gameObject.AddComponent<SetRenderQueue>();
            return ps;
        }
    }
}
