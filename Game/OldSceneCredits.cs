/*
 * Returns from the credits scene to the title level when ButtonBack is invoked.
 */
using UnityEngine;

[AddComponentMenu("Scenes/Credits")]
public class OldSceneCredits : MonoBehaviour
{
    void ButtonBack()
    {
        OldGame.LoadLevel(GameLevel.Title);
    }
}
