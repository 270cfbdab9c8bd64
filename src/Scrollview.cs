using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Scrollview : MonoBehaviour
{
    public GameObject content;
    [SerializeField] private AchievementEngine AE;
    [SerializeField] private GameObject prefabSucces;
    [SerializeField] TextAsset lesucces;
    //prendre tous les success dans ACHIEVEMENT ENGINE


    // Start is called before the first frame update
    void Start()
    {
        loadAchievement();
      
    }

    /// <summary>
    /// Rebuilds the list: visible achievements, plus hidden ones only after unlocking.
    /// </summary>
    public void loadAchievement()
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            // Destroy is deferred until the end of the frame, so the old children are still
            // counted while the new ones are added.
            Destroy(content.transform.GetChild(i).gameObject);
        }


        // Goes through T values 0 to 5; every one must be a key in _Achievements and
        // _AchievementCounter.
        for (int i = 0; i < 6; i++)
        {
            foreach (Achievement Achievementcourant in AE._Achievements[(T)i])
            {

                if (!Achievementcourant.Hidden || (Achievementcourant.Hidden && Achievementcourant.IsUnlocked))
                {

                    GameObject success = Instantiate(prefabSucces);
                    success.transform.SetParent(content.transform);
                    xmlreader nameReader = new xmlreader();
                    nameReader.dictionary = lesucces;
                    nameReader.Nombalise = Achievementcourant.Name;
                    xmlreader descriptionReader = new xmlreader();
                    descriptionReader.dictionary = lesucces;
                    descriptionReader.Nombalise = Achievementcourant.Description;

                    // Progress is the shared counter of the type divided by this achievement's
                    // target, e.g. 3 of 10 shows 0.3 and "30%", capped at 100%. A target of 0
                    // shows 100%, or NaN with a counter of 0.
                    success.GetComponent<AchivementUI>().set(nameReader.traduire(), descriptionReader.traduire(), Mathf.Min(1f, (float)AE._AchievementCounter[(T)i] / Achievementcourant.CountToUnlock),((Mathf.Min(1f, (float)AE._AchievementCounter[(T)i] / Achievementcourant.CountToUnlock))*100).ToString()+"%");


                }


            }
          

        }

      


    }

        // Update is called once per frame
        void Update()
    {

    }
}
