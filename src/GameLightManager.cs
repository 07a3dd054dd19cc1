/*
 * Moves three lights from where they start toward fixed target points: they hold still for two
 * seconds, blend linearly over the next three, then land on the targets as this object is
 * destroyed.
 */
using UnityEngine;

public class GameLightManager : MonoBehaviour
{
    [SerializeField]
    private GameObject light01;
    [SerializeField]
    private GameObject light02;
    [SerializeField]
    private GameObject light03;

    public Vector3 transform01;
    public Vector3 transform02;
    public Vector3 transform03;
    public float Lerp01;
    public float Lerp02;
    public float Lerp03;
    private float elapsed;
    public float v;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        transform01 = light01.transform.position;
        transform02 = light02.transform.position;
        transform03 = light03.transform.position;
    }

    void FixedUpdate()
    {
        elapsed += Time.deltaTime;
        if (elapsed > 2 && elapsed < 5)
        {
            float t = elapsed - 2;
            // For example, elapsed 3.5 gives t 1.5 and v 0.5, which puts each light halfway
            // between its start and its target; before two seconds v stays 0.
            v = Mathf.Lerp(0, 1, t/3);
        }
        else if (elapsed >= 5)
        {
            v = 1;
            // Destroy is deferred to the end of the frame, so the lines below still place each
            // light on its target.
            Destroy(gameObject);
        }
        light01.transform.position = (transform01 * (1 - v)) + ((new Vector3(0, -1.5f, 0)) * v);
        light02.transform.position = (transform02 * (1 - v)) + ((new Vector3(-1.299f, 0.75f, 0)) * v);
        light03.transform.position = (transform03 * (1 - v)) + ((new Vector3(1.299f, 0.75f, 0)) * v);
    }
}
