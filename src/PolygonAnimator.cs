/*
 * Swaps the active PolygonCollider2D to match the sprite shown each frame, so the collision shape
 * follows the animation. Awake maps sprite names to colliders by their position on this
 * GameObject, using names with an x suffix for flipped frames. Update disables the previous
 * collider and enables the one for the current sprite and flip.
 */
using System.Collections.Generic;
using UnityEngine;

public class PolygonAnimator : MonoBehaviour
{
    private PolygonCollider2D colliderActif;
    private Dictionary<string, PolygonCollider2D> lescollider = new Dictionary<string, PolygonCollider2D>();
    private string s="z6_000";
    void Awake()
    {
        colliderActif = GetComponents<PolygonCollider2D>()[0];
        lescollider.Add("z6_0019", GetComponents<PolygonCollider2D>()[0]);
        // s is z6_000 here, so indices 1 to 6 map to z6_0001 through z6_0006; indices 7 to 16 then
        // map to z6_0020 through z6_0029.
        for(int i=1;i<=6;i++)
        {
            lescollider.Add(s+i.ToString(), GetComponents<PolygonCollider2D>()[i]);
        }

        s = "z6_00";
        int m = 20;
        int t = 1 + 6;
        while (m <= 29)
        {
            lescollider.Add(s + m.ToString(), GetComponents<PolygonCollider2D>()[t]);
            m++;
            t++;
        }

        // Index 17 starts the flipped set: 17 to 23 hold z6_0019x and z6_0001x to z6_0006x, then
        // 24 to 33 hold z6_0020x to z6_0029x. The GameObject needs 34 colliders in that order.
        lescollider.Add("z6_0019x", GetComponents<PolygonCollider2D>()[17]);
        s = "z6_000";
        int r = 1;
        int z = 18;
        while (r <= 6)
        {
            lescollider.Add(s + r.ToString() + "x", GetComponents<PolygonCollider2D>()[z]);
            r++;
            z++;
        }

        s = "z6_00";
        int x = 20;
        int y = 24;
        while (x <= 29)
        {
            lescollider.Add(s + x.ToString() + "x", GetComponents<PolygonCollider2D>()[y]);
            x++;
            y++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //sur les frames correspondant a gauche et droite, on a des collider différents (c'est les collider à gauche mis a droite)
        colliderActif.enabled = false;
        if (!GetComponent<SpriteRenderer>().flipX)
        {
            colliderActif = lescollider[GetComponent<SpriteRenderer>().sprite.name];
        }
        else
        {
            // A sprite name without an entry makes this lookup throw KeyNotFoundException.
            colliderActif = lescollider[GetComponent<SpriteRenderer>().sprite.name + "x"];
        }
        colliderActif.enabled = true;
    }
}
