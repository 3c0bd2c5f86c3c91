/*
 * Shows a star count either as icons or as text. Up to three stars enable that many StarList
 * children in order and hide the rest, so 2 shows the first two and 0 hides all; more than three
 * hide the icons and show "x" with the count, as "x5".
 */
using UnityEngine;
using UnityEngine.UI;

public class StarSystem : MonoBehaviour
{

    public GameObject StarList;
    public GameObject StarText;
    public Text starTextChild;

    public void SetStar(int starCount)
    {
        if (starCount > 3)
        {
            StarList.SetActive(false);
            StarText.SetActive(true);
            starTextChild.text = "x" + starCount;
        }
        else
        {
            StarList.SetActive(true);
            StarText.SetActive(false);
            int i = 0;
            foreach (Transform star in StarList.transform)
            {
                if (i < starCount)
                {
                    star.gameObject.SetActive(true);
                }
                else
                {
                    star.gameObject.SetActive(false);
                }
                i++;
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
