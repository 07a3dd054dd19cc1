/*
 * Checks which colored mask tags lie within a circle around this object. When exactly one of the
 * three is present, it spawns that color's animation prefab, hides the listed objects and swaps
 * the next-page button for the reload button. ConfirmResultl runs the check, and
 * GetOverlappingObjects2D supplies the colliders.
 */
using System.Collections.Generic;
using UnityEngine;

public class Object01_Script : MonoBehaviour
{
    public bool rInList;
    public bool gInList;
    public bool bInList;
    [SerializeField]
    private GameObject goldAnim;
    [SerializeField]
    private GameObject axeAnim;
    [SerializeField]
    private GameObject fishAnim;
    [SerializeField]
    private List<GameObject> deleteObject = new List<GameObject>();
    [SerializeField]
    private GameObject reloadButton;
    [SerializeField]
    private GameObject nextPageButton;
    public float overlapRadius = 3f; // Define a suitable radius value
    public ContactFilter2D filter;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ConfirmResultl()
    {
        Debug.Log("Pressed");
        // The flags are cleared first so that each call reflects only what overlaps now, not an
        // earlier press.
        rInList = false;
        gInList = false;
        bInList = false;
        // Colliders with any other tag are ignored, and several colliders with the same tag just
        // set the same flag again.
        foreach (Collider2D collider in GetOverlappingObjects2D())
        {
            if (collider.gameObject.tag == "rMask")
            {
                rInList = true;
                Debug.Log("rTrue");
            }
            else if (collider.gameObject.tag == "gMask")
            {
                gInList = true;
                Debug.Log("gTrue");
            }
            else if (collider.gameObject.tag == "bMask")
            {
                bInList = true;
                Debug.Log("bTrue");
            }
        }
        // Each block fires only when its flag is the only one set. With two or three tags present,
        // or none, no block runs and the scene is left unchanged. For example, rMask and bMask
        // overlapping together leave rInList and bInList true, and nothing is spawned.
        if (rInList == true)
        {
            if (gInList == false && bInList == false)
            {
                Instantiate(goldAnim);
                for (int i = 0; i < deleteObject.Count; i++)
                {
                    deleteObject[i].SetActive(false);
                }
                reloadButton.SetActive(true);
                nextPageButton.SetActive(false);
                return;
            }
        }
        if (gInList == true)
        {
            if (rInList == false && bInList == false)
            {
                Instantiate(axeAnim);
                for (int i = 0; i < deleteObject.Count; i++)
                {
                    deleteObject[i].SetActive(false);
                }
                reloadButton.SetActive(true);
                nextPageButton.SetActive(false);
                return;
            }
        }
        if (bInList == true)
        {
            if (gInList == false && rInList == false)
            {
                Instantiate(fishAnim);
                for (int i = 0; i < deleteObject.Count; i++)
                {
                    deleteObject[i].SetActive(false);
                }
                reloadButton.SetActive(true);
                nextPageButton.SetActive(false);
                return;
            }
        }
    }

    public List<Collider2D> GetOverlappingObjects2D()
    {
        // A fresh list is made on each call, and OverlapCircle fills it with the colliders within
        // overlapRadius of this object's position that pass filter.
        List<Collider2D> overlappingObjects = new List<Collider2D>();
        Physics2D.OverlapCircle(transform.position, overlapRadius, filter, overlappingObjects);
        return overlappingObjects;
    }
}
