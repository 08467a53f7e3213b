using UnityEngine;

/// <summary>
/// A tutorial step's action; it leads on to the next step.
/// </summary>
public delegate void TutorialActionDelegateWithNextStep();

/// <summary>
/// Runs before a tutorial step is shown.
/// </summary>
public delegate void TutorialActionDelegatePrevShow(TutorialCoords tutorialCoords);

/// <summary>
/// Called for one button of a grid, with its position in the grid.
/// </summary>
public delegate void DelegateOnGridButton(GameObject button, int position);
