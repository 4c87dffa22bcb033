/*
 * Keeps board settings across scene loads and finds the 2D collider under the mouse for click
 * handling.
 */
using UnityEngine;

namespace Assets
{
    public static class Static
    {
        public static int boardwidth = 15;
        public static int boardheight = 10;
        public static int bombeAmount = 15;

        public static GameObject GetTouchs()
        {
            Vector2 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A raycast with a zero direction hits only a collider that contains the point itself.
            RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero);

            if (hit.collider != null)
            {
                return hit.collider.gameObject;
            }
            return null;
        }
    }
}
