 /*
  * Counts ObjectTag objects that collide with this one, destroying each one and spawning Explosion
  * if set. It reports a win through NGameMenu once the count reaches the number tagged at start.
  */
 using UnityEngine;

public class Collectioner : MonoBehaviour
{
    public GameObject Explosion;
    public string ObjectTag;
    public bool ShowInfo;
    public int TotalCount = 0;
    public int CurrentCount = 0;

	void Start ()
	{
	    // Counted once at start. With none tagged, TotalCount is 0 and the first Update already
	    // reports a win.
	    TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
	}

    // Update is called once per frame
    void Update()
    {
        if (ShowInfo)
        {
            Debug.Log(CurrentCount + " of " + TotalCount);
        }
        // Skipped while the menu state is already Win.
        if (CurrentCount >= TotalCount && NGameMenu.Instance.State != NGameMenu.NGameMenuState.Win)
        {
            NGameMenu.Instance.OnWon();
        }
	}

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == ObjectTag)
        {
            if (Explosion != null)
            {
                Instantiate(Explosion, other.transform.position, other.transform.rotation);
            }
            CurrentCount++;
            Destroy(other.gameObject);
        }
    }
}
