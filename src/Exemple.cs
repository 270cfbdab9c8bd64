using DiscordPresence;
using UnityEngine;

/// <summary>
/// Button handler that replaces only the Discord presence details text and logs that it did.
/// </summary>
public class Exemple : MonoBehaviour
{
    // Méthode pour changer le texte Detail avec un bouton
    public void Click()
    {
        // changer la valeur des textes
        PresenceManager.UpdatePresence("Rich presence mis à jour", null, -1, -1, null, null, null, null, null, -1, -1, null, null, null);
        // le - 1 permet de ne pas changer la valeur des champs quand ils sont vides
        Debug.Log("Champ << détails >> mis à jour");
    }
}
