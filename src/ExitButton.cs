/*
 * Quits the application when this object's collider is clicked.
 */
using UnityEngine;

namespace Assets
{
    public class ExitButton : MonoBehaviour
    {
        void OnMouseDown()
        {
                Application.Quit();
        }


    }
}
