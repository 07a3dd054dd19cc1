using UnityEngine;

public class DeleteAnimation : MonoBehaviour
{
    public float delay;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        Debug.Log(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        // Lifetime is the length of layer 0's current state plus delay.
        Destroy(gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + delay);
    }

}
