using UnityEngine;

/// <summary>
/// One level pip of LevelsGridScript; selected pips mark the levels already reached.
/// </summary>
public class IcoOneLvlScript : TORVOROButtonBaseScript
{
    public GameObject objSelected;
    public GameObject objNormal;

    protected override void initButton()
    {
    }

    public void refreshAndSelect(bool selected)
    {
        objSelected.SetActive(selected);
        objNormal.SetActive(!selected);
    }
}
