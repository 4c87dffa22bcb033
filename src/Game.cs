/*
 * Runs one round of minesweeper. Start clamps the mine count, builds a camera-space canvas with a
 * flag counter label, creates a sprite-and-collider cell with a BombeEvents record for each grid
 * position, and scatters mines at random. Update sends left clicks on hidden, unflagged cells to
 * CaseChecked and right clicks on hidden cells to CaseFlag. CaseChecked reveals a cell, ends the
 * game on a mine or shows its neighbour count, and spreads through zero cells recursively;
 * CaseFlag toggles a flag. Both paths call CheckWinAndDo, and EndGame stores the settings in
 * Static before loading the result scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets
{
    public class Game : MonoBehaviour
    {
        /// <summary>
        /// World-space origin of the board; cells start one cell step in from it.
        /// </summary>
        public int startingX = -10;
        public int startingY = -6;
        /// <summary>
        /// World-space area the board spans; it is divided by the cell count plus one to get each
        /// cell's size.
        /// </summary>
        public float width = 20;
        public float height = 12;
        /// <summary>
        /// Grid size in cells; the play buttons set these before Start runs.
        /// </summary>
        public int boardwidth=15;
        public int boardheight = 10;
        /// <summary>
        /// Mine count; Start clamps it to the number of cells.
        /// </summary>
        public int bombeAmount = 15;
        /// <summary>
        /// Flags left to place: it starts at bombeAmount, drops on each flag and rises on each
        /// unflag, and can go below zero because flagging does not check it.
        /// </summary>
        public int remainBombeAmount = 15;
        /// <summary>
        /// Cell grid indexed [x, y]; Start fills every slot, and later methods rely on none being
        /// null.
        /// </summary>
        private BombeEvents[,] bombs;
        private Vector3 scale;
        /// <summary>
        /// Camera the canvas renders through; it is assigned before Start.
        /// </summary>
        public Camera cam;

        // Start is called before the first frame update
        void Start()
        {
            // Without this clamp the placement loop below could never finish; for example, 200
            // mines on a 15x10 board become 150.
            bombeAmount = Mathf.Min(bombeAmount, boardwidth * boardheight);
            remainBombeAmount = bombeAmount;
            //Create UI
            GameObject ui = new GameObject();
            ui.name = "Canvas";
            ui.transform.SetParent(transform.parent); // Set parent if needed
            Canvas canvas = ui.AddComponent<Canvas>();
            // With the camera at z -10, planeDistance 9 puts the UI at z -1, closer to the camera
            // than the cells at z 0.
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.planeDistance = 9;
            canvas.worldCamera = cam;
            CanvasScaler canvasScaler = ui.AddComponent<CanvasScaler>();
            canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // A value of 1 scales the UI by screen height alone.
            canvasScaler.matchWidthOrHeight = 1;

            bombs = new BombeEvents[boardwidth, boardheight];
            Sprite hidder = Resources.Load<Sprite>("Hidder");
            // The extra one in each divisor leaves a margin: width 20 over 15 columns gives a step
            // of 20/16 = 1.25.
            float realWidth = width / (boardwidth + 1);
            float realheight = height / (boardheight + 1);
            scale = new Vector3(realWidth, realheight, 1);

            GameObject label = new GameObject();
            // CaseFlag and CaseChecked find this label by this exact name to update the count.
            label.name = "current bombe";
            label.transform.SetParent(canvas.transform);
            Text text = label.AddComponent<Text>();
            Vector3 uiScale = ui.GetComponent<RectTransform>().localScale;
            label.transform.position = new Vector3(0, 243 * canvas.transform.localScale.y,0);
            Vector3 currentScale = text.rectTransform.localScale;
            text.rectTransform.localScale = new Vector3(currentScale.x * uiScale.x, currentScale.y * uiScale.y, currentScale.z * uiScale.z);

            // Set text properties
            text.color = Color.black;
            text.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 200);
            text.text = remainBombeAmount.ToString()+" Flag remaining";
            text.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
            
            


            for (int i = 0; i < boardwidth; i++)
            {
                for (int u = 0; u < boardheight; u++)
                {
                    GameObject gameObject = new GameObject();
                    gameObject.name = i + "/" + u;
                    // Cell (i, u) is centred at ((i+1)*step + startingX, (u+1)*step + startingY);
                    // with the defaults, x runs from -8.75 to 8.75 and y from about -4.91 to 4.91.
                    gameObject.transform.position = new Vector3((i + 1) * realWidth+this.startingX, (u + 1) * realheight+this.startingY);
                    gameObject.transform.localScale = scale;
                    gameObject.AddComponent<SpriteRenderer>();
                    gameObject.GetComponent<SpriteRenderer>().sprite = hidder;
                    // The collider is what the raycast in Static.GetTouchs hits.
                    gameObject.AddComponent<PolygonCollider2D>();
                    gameObject.AddComponent<BombeEvents>();
                    BombeEvents bomb = gameObject.GetComponent<BombeEvents>();
                    bomb.bombed = false;
                    bomb.game = this;
                    bomb.x = i;
                    bomb.y = u;
                    bomb.check = false;
                    // Type 0 means unmarked and 1 means flagged.
                    bomb.type = 0;
                    bombs[i,u] = bomb;
                }
            }

            // Random cells are drawn until the target number of distinct cells is mined; draws on
            // cells already mined are repeated, so the loop ends only because bombeAmount cannot
            // exceed the cell count.
            for (int remaining = bombeAmount; remaining > 0;)
            {
                int x = Random.Range(0, boardwidth);
                int y = Random.Range(0, boardheight);
                if (!bombs[x, y].bombed)
                {
                    bombs[x, y].bombed = true;
                    remaining--;
                }
            }
        }

            public void Update()
            {
            if (Input.GetMouseButtonDown(0))
            {
                // GetTouchs gives the clicked object or null; only cells carry BombeEvents.
                GameObject gameObject = Static.GetTouchs();
                if (gameObject != null && gameObject.TryGetComponent<BombeEvents>(out BombeEvents bombe))
                {
                    // Flagged cells ignore left clicks, so a flag guards its cell against being
                    // revealed.
                    if (!bombe.check && bombe.type == 0)
                    {
                        bombe.game.CaseChecked(bombe);
                    }
                }

            }
            // A right click toggles the flag on any hidden cell.
            if (Input.GetMouseButtonDown(1))
            {
                GameObject gameObject = Static.GetTouchs();
                if (gameObject != null && gameObject.TryGetComponent<BombeEvents>(out BombeEvents bombe))
                {
                    if (!bombe.check)
                    {
                            bombe.game.CaseFlag(bombe);
                    }
                }

            }
        }

        public void CaseFlag(BombeEvents bombe)
        {
            if (!bombe.check)
                {
                    // Type cycles 0, 1, 0, so each right click switches between hidden and
                    // flagged.
                    bombe.type++;
                    if (bombe.type > 1)
                    {
                        bombe.type = 0;
                    }

                    SpriteRenderer sprite = bombe.GetComponent<SpriteRenderer>();
                    if (bombe.type == 0)
                    {
                        sprite.sprite = Resources.Load<Sprite>("Hidder");
                        transform.localScale = scale;
                        remainBombeAmount++;
                        GameObject.Find("current bombe").GetComponent<Text>().text = remainBombeAmount.ToString() + " Flag remaining";
                    }
                    else
                    {
                        sprite.sprite = Resources.Load<Sprite>("Flag");
                        transform.localScale = scale;
                        remainBombeAmount--;
                        GameObject.Find("current bombe").GetComponent<Text>().text = remainBombeAmount.ToString() + " Flag remaining";
                    }
                    // Flagging can win the game once every mine is flagged and no safe cell is.
                    CheckWinAndDo();
                }
        }

        /// <summary>
        /// Any flag on a safe cell blocks a win outright. Otherwise the game is won when every safe
        /// cell is revealed or every mine is flagged; on 15x10 with 15 mines, that means 135
        /// revealed safe cells or 15 flagged mines.
        /// </summary>
        public void CheckWinAndDo()
        {
            int nonbombesearch = 0;
            int bombefind = 0;
            foreach (BombeEvents bombe in bombs)
            {
                if (bombe.type == 1 && !bombe.bombed)
                {
                    return;
                }
                if (bombe.check && !bombe.bombed)
                {
                    nonbombesearch++;
                }
                if (bombe.type == 1 && bombe.bombed)
                {
                    bombefind++;
                }
            }

            if (nonbombesearch == (boardwidth*boardheight)-(bombeAmount) || bombefind == bombeAmount)
            {
                EndGame(true);
            }
        }

        /// <summary>
        /// Reveals one cell. On a cell that is already revealed it does nothing, which also stops
        /// the recursive spread from visiting a cell twice.
        /// </summary>
        public void CaseChecked(BombeEvents bombe)
        {
            if (!bombe.check)
            {
                bombe.check = true;
                // This clears a flag on a cell that the spread reaches, so the win check no longer
                // counts it as flagged.
                bombe.type = 0;
                if (bombe.bombed)
                {
                    EndGame(false);
                }
                else
                {
                    SpriteRenderer sprite = bombe.GetComponent<SpriteRenderer>();
                    int bombearound = GetBombeAround(bombe);
                    // The sprite is loaded by the count's digit as its resource name, "0" to "8".
                    sprite.sprite = Resources.Load<Sprite>("" + bombearound);
                    if (bombearound == 0)
                    {
                        // The counter is saved here so the label is refreshed only if the spread
                        // removed at least one flag.
                        int remainbombes = remainBombeAmount;
                        // This walks the 3x3 block around the cell; the centre is already
                        // revealed, so the bounds-and-check test skips it.
                        for (int i = bombe.x - 1; i <= bombe.x + 1;i++) {
                            for (int u = bombe.y - 1; u <= bombe.y + 1; u++)
                            {
                                if (i>= 0&&i < bombs.GetLength(0) && u >= 0 && u < bombs.GetLength(1) && !bombs[i,u].check)
                                {
                                    // A flag on a neighbour is returned to the counter before
                                    // CaseChecked clears it.
                                    if (bombs[i, u].type == 1)
                                    {
                                        remainBombeAmount++;
                                    }
                                    // Neighbours of a zero cell hold no mines, so this recursion
                                    // never loses the game.
                                    CaseChecked(bombs[i,u]);
                                }
                            }
                        }

                        if(remainbombes != remainBombeAmount)
                        {
                            GameObject.Find("current bombe").GetComponent<Text>().text = remainBombeAmount.ToString() + " Flag remaining";
                        }
                    }
                    // Revealing a safe cell of either kind can win, a zero cell whose neighbours
                    // are all revealed already included.
                    CheckWinAndDo();
                }
            }
        }

        /// <summary>
        /// Counts mines in the 3x3 block around the cell, clipped to the grid, so a corner cell
        /// tests only 4 positions. The centre is included, but CaseChecked calls this only on safe
        /// cells.
        /// </summary>
        private int GetBombeAround(BombeEvents bombe)
        {
            int count = 0;
            for (int i = bombe.x-1; i <= bombe.x + 1; i++)
            {
                for (int u = bombe.y-1; u <= bombe.y + 1; u++)
                {
                    if (i >= 0 && i < bombs.GetLength(0) && u >= 0 && u < bombs.GetLength(1) && bombs[i, u].bombed)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        private void EndGame(bool win)
        {
            // The settings are saved in Static so RePlayButton can start a board with the same
            // size and mine count.
            Static.boardheight = boardheight;
            Static.boardwidth = boardwidth;
            Static.bombeAmount = bombeAmount;
            SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene(),UnloadSceneOptions.UnloadAllEmbeddedSceneObjects);
            // LoadScene in its default single mode replaces the loaded scenes with WIN or LOOSE.
            SceneManager.LoadScene(win?"WIN":"LOOSE");
            
        }
    }
}
