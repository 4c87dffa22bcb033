/*
 * Clicking this object's collider replaces the current scene with the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets
{
    public class MainButton : MonoBehaviour
    {
        void OnMouseDown()
        {
            // Open "Main Menu" scene
            SceneManager.LoadScene("Main Menu");
        }
    }
}
