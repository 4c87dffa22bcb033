/*
 * Starts another game after a win or loss with the same settings. A click builds an empty GAME
 * scene with an orthographic camera and a Game object. It then fills Game's board size and mine
 * count from the values Game.EndGame stored in Static.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets
{
    public class RePlayButton : MonoBehaviour
    {
        void OnMouseDown()
        {
            // Create new scene
            Scene newScene = SceneManager.CreateScene("GAME");

            // Unload current scene
            SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());

            // Set new scene as active
            SceneManager.SetActiveScene(newScene);

            //Create Camera
            GameObject cam = new GameObject();
            cam.name = "Main Camera";
            // The MainCamera tag lets Camera.main in Static.GetTouchs find this camera for click
            // raycasts.
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            cam.AddComponent<Camera>();
            Camera camera = cam.GetComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 6;
            camera.clearFlags = CameraClearFlags.Skybox;
            camera.backgroundColor = Color.white;

            //Display everything
            GameObject gameObject = new GameObject();
            gameObject.name = "Game";
            gameObject.AddComponent<Game>();
            Game game = gameObject.GetComponent<Game>();
            // If no game has ended yet, Static still holds its defaults of 15x10 with 15 mines.
            game.boardwidth = Static.boardwidth;
            game.boardheight = Static.boardheight;
            game.bombeAmount = Static.bombeAmount;
            game.cam = camera;
        }
    }
}
