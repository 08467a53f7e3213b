/*
 * Shows the mammoth puzzle skeleton, turning on each part whose index is unlocked and counting the
 * parts shown. The order of animalPartsFromObj sets the index each part is checked with.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleAnimalGUI : RapidPanel
{
    public UILabel lNothingFound;
    public List<GameObject> animalPartsFromObj = new List<GameObject>();
    public IcoValueScript icoNumberOfBones;

    PuzzleAnimalType puzzleWorldPart;

    public override void onAwake(TORVOROData data)
    {
        puzzleWorldPart = PuzzleAnimalType.PuzzleMamut;
        // Before the first show the label reads zero found, for example "0 / 8" with eight parts.
        icoNumberOfBones.initAsText(GameIds.Ico_Puzzle, "0 / "+ animalPartsFromObj.Count);
    }

    public override void onShowUpdate()
    {
        refreshAnimal();
        // The bone count is the number of parts refreshAnimal shows.
        icoNumberOfBones.refreshAsText(animalPartsFromObj.FindAll(part => part.activeSelf).Count + " / " + animalPartsFromObj.Count);
    }

    private void refreshAnimal()
    {
        for (int i = 0; i < animalPartsFromObj.Count; i++)
        {
            GameObject part = animalPartsFromObj[i];
            if (GC.game().isPuzzleAnimalPartUnlocked(i, puzzleWorldPart))
            {
                part.SetActive(true);
            }
            else
            {
                part.SetActive(false);
            }
        }
    }
}
