using System;
using UnityEngine;

namespace spec
{
    /// <summary>
    /// A slot on the pet detail page for a chosen experience card; tapping it runs ItemClick.
    /// </summary>
    public class UpgradeExpCard : MonoBehaviour
    {
        public UISprite CardSprite;

        public Action ItemClick { get; set; }

        public int ExperienceId
        {
            set { CardSprite.spriteName = "expcard" + value; }
        }

        public void SetEmptyView()
        {
            CardSprite.spriteName = string.Empty;
        }

        void OnClick()
        {
            if (ItemClick != null)
            {
                ItemClick();
            }
        }
    }
}
