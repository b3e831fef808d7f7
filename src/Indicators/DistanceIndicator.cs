/*
 * A marker for another racer. Callers push its distance, race position, skin flag and world
 * position. Each frame it eases its anchor height toward where that world position falls in the
 * main camera's viewport. Visibility goes through the Shown property to the animator.
 */
using H.Games.DuneRacer.Configs.Store.Items;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.DuneRacer.Output.Indicators
{
    public class DistanceIndicator : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Text distance;
        [SerializeField]
        private Text position;
        [SerializeField]
        private Image flag;

        [SerializeField]
        private DistanceIndicatorConfig config;

        private RectTransform rectTransform;

        private bool shown;
        /// <summary>
        /// In viewport space, height 0 is the bottom and 1 the top. Starting at 0.5 keeps the
        /// marker centred until the first UpdateHeight.
        /// </summary>
        private float targetY = 0.5f;

        public bool Shown
        {
            get { return shown; }
            set
            {
                // Only real changes reach the animator.
                if (shown != value)
                {
                    shown = value;
                    animator.SetBool("shown", shown);
                }
            }
        }

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        public void UpdateDistance(int value, bool max = false)
        {
            // Pads to two digits: 7 gives "07", and with max set "07+".
            var txt = string.Format("{0:00}", value);
            if (max)
                txt += "+";
            distance.text = txt;

        }

        public void UpdatePosition(int value)
        {
            position.text = string.Format("#{0:0}", value);
        }

        public void SetFlag(SkinItemConfig skinConfig)
        {
            flag.sprite = skinConfig.SkinSprite;
            flag.color = skinConfig.SkinColor.Default;
        }

        public void UpdateHeight(Vector2 botPosition)
        {
            // Only the y of the viewport point is used; x and depth are dropped.
            var p = Camera.main.WorldToViewportPoint(botPosition);
            targetY = p.y;
        }

        private void Update()
        {
            var anchor = rectTransform.anchorMin;
            // Moves a fixed share of the gap each frame: anchor 0.5, target 0.9 and speed 0.2 give
            // 0.58.
            anchor.y = Mathf.Lerp(anchor.y, targetY, config.TargetFollowSpeed);
            rectTransform.anchorMin = anchor;
            // Equal min and max anchors pin the marker to a single height.
            rectTransform.anchorMax = anchor;
        }
    }
}
