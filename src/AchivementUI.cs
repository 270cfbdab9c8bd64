/*
 * Holds an achievement's title, description and progress text, and shows progress as the fill of
 * ImgAvancement. Start copies the stored strings onto the Text fields.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class AchivementUI : MonoBehaviour
{
    public Text title;
    public Text description;
    public Text txt;
    [SerializeField] Image ImgAvancement;
    private string _title;
    private string _description;
    private string _txt;
    /// <summary>
    /// The Text fields are written only here, so values passed to set show only if set runs before
    /// Start.
    /// </summary>
    void Start()
    {
        title.text = _title;
        description.text = _description;
        txt.text = _txt;
    }
    public void set(string Ptitre,string Pdescription,float avancement,string avancementtxt)
    {
        _title = Ptitre;
        _description = Pdescription;
        if (avancement >= 1.0f)
        {
            avancementtxt = "100%";
        }
        ImgAvancement.fillAmount = avancement;
        _txt = avancementtxt;
    }
}
