using System;
using UnityEngine;

/// <summary>
/// Load and save callbacks only report whether the action succeeded.
/// </summary>
public delegate void DelegateLoadAction(bool wasSuccess);
public delegate void DelegateSaveAction(bool wasSuccess);

/// <summary>
/// Delegate used when someone wants to run action after espected time.
/// </summary>
/// <param name="returnData"></param>
public delegate void DelegateOnFinishAction(System.Object returnData);

/// <summary>
/// dialogId identifies which dialog was clicked. The second form also passes an object along with
/// the click.
/// </summary>
public delegate void DelegateOnDialogClicked(int dialogId, TORVORODialogButtonType dialogReturnType);
public delegate void DelegateOnDialogClickedWithReturn(int dialogId, TORVORODialogButtonType dialogReturnType, System.Object returnObj);
/// <summary>
/// Delegate to responde on buy with success - buy status.
/// </summary>
/// <param name="success"></param>
public delegate void DelegateOnFinishBuying(bool success);

/// <summary>
/// Delegate for respond on shop status restoring.
/// </summary>
/// <param name="needToOpenShop"></param>
public delegate void DelegateOnBuyStatus(bool needToOpenShop);
