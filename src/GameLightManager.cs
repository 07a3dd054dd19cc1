using UnityEngine;

public class GameLightManager : MonoBehaviour
{
    [SerializeField]
    private GameObject light01;
    [SerializeField]
    private GameObject light02;
    [SerializeField]
    private GameObject light03;

    public Transform transform01;
    public Transform transform02;
    public Transform transform03;
    public float Lerp01;
    public float Lerp02;
    public float Lerp03;
    private float elapsed;
    public float v;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        transform01 = light01.transform;
        transform02 = light02.transform;
        transform03 = light03.transform;
    }

    void FixedUpdate()
    {
        elapsed += Time.deltaTime;
        if (elapsed > 2 && elapsed < 5)
        {
            float t = elapsed - 2;
            v = Mathf.Lerp(0, 1, t/5);
        }
        else if (elapsed >= 5)
        {
            v = 1;
            Destroy(gameObject);
        }
        light01.transform.position = (transform01.position * (1 - v)) + ((new Vector3(0, -1.5f, 0)) * v);
        light02.transform.position = (transform02.position * (1 - v)) + ((new Vector3(-1.299f, 0.75f, 0)) * v);
        light03.transform.position = (transform03.position * (1 - v)) + ((new Vector3(1.299f, 0.75f, 0)) * v);
    }
}
