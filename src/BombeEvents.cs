/*
 * Holds one board cell's state for Game: mine, grid position, revealed and flag marker.
 */
using UnityEngine;

namespace Assets
{
    public class BombeEvents : MonoBehaviour
    {
        public bool bombed;
        public Game game;
        public int x;
        public int y;
        public bool check;
        public byte type;
    }
}
