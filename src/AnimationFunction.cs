/*
 * Unity-callable helpers that destroy or deactivate their own GameObject.
 */
using UnityEngine;

public class AnimationFunction : MonoBehaviour {

    void Die()
    {
        GameObject.Destroy(this.gameObject);
    }

    void Deactive()
    {
        gameObject.SetActive(false);
    }
}
