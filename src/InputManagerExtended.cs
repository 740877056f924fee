/*
 * Gives BTInput a flat set of extension methods, each returning one InControl action from either
 * its StaticActions or its DynamicActions set, so callers ask for a control by purpose without
 * knowing which set holds it. Most methods are direct lookups. Key_Return and the three zoom
 * methods pick between a static and a dynamic action based on whether the static one WasPressed
 * this frame, so their result can change from frame to frame. The ability methods index into
 * DynamicActions.Abilities, and FindActionBoundto searches both sets for a given binding.
 */
using InControl;
using BattleTech;

public static class InputManagerExtended
{
    // Static bindings
    public static PlayerAction Key_None(this BTInput btInput)
    {
        return btInput.StaticActions.None;
    }

    public static PlayerAction Key_Escape(this BTInput btInput)
    {
        return btInput.StaticActions.Escape;
    }

    public static PlayerAction Key_Return(this BTInput btInput)
    {
        // In InControl, WasPressed is true only on the frame PadEnter goes from released to
        // pressed. So PadEnter is returned on that one frame, and Return on every other frame,
        // including frames where PadEnter is still held.
        if (btInput.StaticActions.PadEnter.WasPressed)
            return btInput.StaticActions.PadEnter;
        else
            return btInput.StaticActions.Return;
    }

    public static PlayerAction Mouse_LeftButton(this BTInput btInput)
    {
        return btInput.StaticActions.MouseButton1;
    }

    public static PlayerAction Mouse_RightButton(this BTInput btInput)
    {
        return btInput.StaticActions.MouseButton2;
    }

    public static PlayerAction Mouse_MiddleButton(this BTInput btInput)
    {
        return btInput.StaticActions.MouseButton3;
    }

    /// <summary>
    /// These two return one-axis actions rather than PlayerAction, so callers read an axis value
    /// instead of a button state.
    /// </summary>
    public static PlayerOneAxisAction MouseAxis_X(this BTInput btInput)
    {
        return btInput.StaticActions.MouseX;
    }

    public static PlayerOneAxisAction MouseAxis_Y(this BTInput btInput)
    {
        return btInput.StaticActions.MouseY;
    }

    public static PlayerAction Debug_CameraSpeedUp(this BTInput btInput)
    {
        return btInput.StaticActions.DebugCamSpeedUp;
    }

    public static PlayerAction Toggle_UI(this BTInput btInput)
    {
        return btInput.StaticActions.ToggleUI;
    }

    public static PlayerAction Toggle_DebugCamera(this BTInput btInput)
    {
        return btInput.StaticActions.ToggleDebugCamera;
    }

    public static PlayerAction Toggle_DebugHUD(this BTInput btInput)
    {
        return btInput.StaticActions.ToggleDebugHUD;
    }

    // Dynamic bindings
    public static PlayerAction Combat_SelectNext(this BTInput btInput)
    {
        return btInput.DynamicActions.SelectNext;
    }

    public static PlayerAction Combat_SelectPrevious(this BTInput btInput)
    {
        return btInput.DynamicActions.SelectPrevious;
    }

    public static PlayerAction Combat_FaceTarget(this BTInput btInput)
    {
        return btInput.DynamicActions.FaceTaget;
    }

    public static PlayerAction Combat_NextMeleeTarget(this BTInput btInput)
    {
        return btInput.DynamicActions.NextMeleeTarget;
    }

    public static PlayerAction Combat_DoneWithMech(this BTInput btInput)
    {
        return btInput.DynamicActions.DoneWithMech;
    }

    public static PlayerAction Combat_FFCurrentMove(this BTInput btInput)
    {
        return btInput.DynamicActions.FFCurrentMove;
    }

    public static PlayerAction Combat_ReserveAll(this BTInput btInput)
    {
        return btInput.DynamicActions.ReserveAll;
    }

    public static PlayerAction Combat_Retreat(this BTInput btInput)
    {
        // Although it sits under the dynamic bindings, Retreat comes from StaticActions, as do
        // ToggleSprint, ToggleJump, ToggleFiringArcs and CommandAbility below.
        return btInput.StaticActions.Retreat;
    }

    public static PlayerAction Combat_ToggleCallouts(this BTInput btInput)
    {
        return btInput.DynamicActions.ToggleCallouts;
    }

    public static PlayerAction Combat_ToggleSprint(this BTInput btInput)
    {
        return btInput.StaticActions.ToggleSprint;
    }

    public static PlayerAction Combat_ToggleJump(this BTInput btInput)
    {
        return btInput.StaticActions.ToggleJump;
    }

    public static PlayerAction Combat_ToggleChat(this BTInput btInput)
    {
        return btInput.DynamicActions.ToggleChat;
    }

    public static PlayerAction Combat_ToggleFiringArcs(this BTInput btInput)
    {
        return btInput.StaticActions.ToggleFiringArcs;
    }

    public static PlayerTwoAxisAction Combat_CameraPan(this BTInput btInput)
    {
        // CameraPan is the combined two-axis action; the six methods after it return the separate
        // directional actions from the same dynamic set, and CameraRotate below follows the same
        // layout.
        return btInput.DynamicActions.CameraPan;
    }

    public static PlayerAction Combat_CameraPanForward(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraPanForward;
    }

    public static PlayerAction Combat_CameraPanBack(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraPanBack;
    }

    public static PlayerAction Combat_CameraPanLeft(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraPanLeft;
    }

    public static PlayerAction Combat_CameraPanRight(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraPanRight;
    }

    public static PlayerAction Combat_CameraPanUp(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraPanUp;
    }

    public static PlayerAction Combat_CameraPanDown(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraPanDown;
    }

    public static PlayerTwoAxisAction Combat_CameraRotate(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraRotate;
    }

    public static PlayerAction Combat_CameraRotateLeft(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraRotateLeft;
    }

    public static PlayerAction Combat_CameraRotateRight(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraRotateRight;
    }

    public static PlayerAction Combat_CameraRotateUp(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraRotateUp;
    }

    public static PlayerAction Combat_CameraRotateDown(this BTInput btInput)
    {
        return btInput.DynamicActions.CameraRotateDown;
    }

    public static PlayerOneAxisAction Combat_CameraZoom(this BTInput btInput)
    {
        // Check the static mouse bindings first, then fall back to the dynamic bindings
        if (btInput.StaticActions.MouseScroll.WasPressed)
            return btInput.StaticActions.MouseScroll;
        // Reached on any frame where MouseScroll.WasPressed is false, so the dynamic CameraZoom
        // action is the result unless the scroll action started registering on this exact frame.
        return btInput.DynamicActions.CameraZoom;
    }

    public static PlayerAction Combat_CameraZoomIn(this BTInput btInput)
    {
        // Same rule as Combat_CameraZoom: the positive scroll action replaces CameraZoomIn only on
        // the frame its WasPressed is true.
        if (btInput.StaticActions.MouseScrollPositive.WasPressed)
            return btInput.StaticActions.MouseScrollPositive;
        return btInput.DynamicActions.CameraZoomIn;
    }

    public static PlayerAction Combat_CameraZoomOut(this BTInput btInput)
    {
        // The negative scroll action replaces CameraZoomOut under the same one-frame rule.
        if (btInput.StaticActions.MouseScrollNegative.WasPressed)
            return btInput.StaticActions.MouseScrollNegative;
        return btInput.DynamicActions.CameraZoomOut;
    }

    public static PlayerAction Combat_Ability1(this BTInput btInput)
    {
        // Abilities is indexed from zero, so Combat_Ability1 reads slot 0 and Combat_Ability9
        // reads slot 8. Abilities must hold at least nine entries for all nine methods to succeed.
        return btInput.DynamicActions.Abilities[0];
    }

    public static PlayerAction Combat_Ability2(this BTInput btInput)
    {
        return btInput.DynamicActions.Abilities[1];
    }

    public static PlayerAction Combat_Ability3(this BTInput btInput)
    {
        return btInput.DynamicActions.Abilities[2];
    }

    public static PlayerAction Combat_Ability4(this BTInput btInput)
    {
        return btInput.DynamicActions.Abilities[3];
    }

    public static PlayerAction Combat_Ability5(this BTInput btInput)
    {
        return btInput.DynamicActions.Abilities[4];
    }

    public static PlayerAction Combat_Ability6(this BTInput btInput)
    {
        return btInput.DynamicActions.Abilities[5];
    }

    public static PlayerAction Combat_Ability7(this BTInput btInput)
    {
        return btInput.DynamicActions.Abilities[6];
    }

    public static PlayerAction Combat_Ability8(this BTInput btInput)
    {
        return btInput.DynamicActions.Abilities[7];
    }

    public static PlayerAction Combat_Ability9(this BTInput btInput)
    {
        return btInput.DynamicActions.Abilities[8];
    }

    public static System.Collections.Generic.List<PlayerAction> Combat_Abilities(this BTInput btInput)
    {
        // Copies the entries into a new List, so adding, removing or reordering in the returned
        // list leaves DynamicActions.Abilities unchanged. The PlayerAction objects themselves are
        // shared, not copied.
        return new System.Collections.Generic.List<PlayerAction>(btInput.DynamicActions.Abilities);
    }

    public static PlayerAction Combat_CommandAbility(this BTInput btInput)
    {
        return btInput.StaticActions.CommandAbility;
    }

    public static PlayerAction FindActionBoundto(this BTInput btInput, BindingSource bindingSource)
    {
        PlayerAction playerAction = null;
        // The static set is searched first, so if a binding source is bound in both sets the
        // static action wins. The dynamic set is consulted only when this search returns null.
        playerAction = btInput.StaticActions.FindActionBoundTo(bindingSource);
        if (playerAction == null)
            playerAction = btInput.DynamicActions.FindActionBoundTo(bindingSource);
        // A null result means neither set has an action bound to bindingSource.
        return playerAction;
    }
}
