/*
 * Equipment item asset that adds defence, bonus life, a piece type and speed to ItemAsset. It
 * extends the base tooltip text with these stats, using labels translated by the
 * ObjectTraductionEngine on the object named ObjectEngine.
 */
using System.Collections.Generic;
using UnityEngine;

public class Piece_Equipement_Asset : ItemAsset
{
    public float ptsdef;
    public int ptsViEnPlus;
    public Piece_equipement type_de_piece;
    public float speed;
    /// <summary>
    /// speed is not set here, so it stays 0 unless assigned later, and its tooltip line is then
    /// left out.
    /// </summary>
    public Piece_Equipement_Asset(string itemname,NiveauRare nr,string descr,Piece_equipement Ppe,float Ptsdef, int PtsViEnPlus,Sprite spri,List<ItemCraftRecipe> recipe, TypeItem PtypeItem,int lvl):base(itemname,nr,descr,spri,recipe, PtypeItem,lvl)
    {
        
        type_de_piece = Ppe;
        ptsdef = Ptsdef;
        ptsViEnPlus = PtsViEnPlus;
    }

    public override string Tostring()
    {
        string strTypeArmure = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("TypeArmure");
        string strType = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot(type_de_piece.ToString());
        string strDef = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Defence");
        string strLife = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Life");
        string strSpeed = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Vitesse");
        string txt = base.Tostring();
        txt += "\n<color=#000000ff><i>"+ strTypeArmure +": " + strType+"</i></color>";
        // ptsdef and speed are fractions shown as percentages, so ptsdef 0.15 prints +15%. Bonus
        // life prints as a plain number.
        txt += "\n<color=#000000ff><i>" + strDef + ": +" + ptsdef*100 + "%</i></color>";
        txt += "\n<color=#000000ff><i>" + strLife + ": " + ptsViEnPlus + "</i></color>";
        if (speed > 0)
        {
            txt += "\n<color=#000000ff><i>" + strSpeed + ": +" + speed * 100 + "%</i></color>";
        }
     

        return txt;
    }
}
