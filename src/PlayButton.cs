/*
 * Starts a game from the menu. A click builds an empty GAME scene with an orthographic camera and
 * a Game object. It then copies board width, height and mine count from the menu's input fields
 * into that Game before Game's Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets
{
    public class PlayButton : MonoBehaviour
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
            // A size of 6 shows 12 world units vertically, which matches Game's default height of
            // 12 starting at y -6.
            camera.orthographicSize = 6;
            camera.clearFlags = CameraClearFlags.Skybox;
            camera.backgroundColor = Color.white;

            //Display everything
            GameObject gameObject = new GameObject();
            gameObject.name = "Game";
            gameObject.AddComponent<Game>();
            Game game = gameObject.GetComponent<Game>();
            // Each field must hold an integer, or int.Parse throws.
            game.boardwidth = int.Parse(GameObject.Find("Board Width").GetComponent<InputField>().text);
            game.boardheight = int.Parse(GameObject.Find("Board Heigth").GetComponent<InputField>().text);
            game.bombeAmount = int.Parse(GameObject.Find("Bombe Amount").GetComponent<InputField>().text);
            game.cam = camera;
        }
    }
}
