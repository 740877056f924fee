namespace BattleTech.UI
{
    /// <summary>
    /// Camera positions the room controllers ask SimGameCameraController.TransitionCamera for:
    /// indexes into the current room's cameraPositions. 0 looks over the room; 1 is the room's
    /// work view (the mech in the bay, the star map at navigation).
    /// </summary>
    public static class CameraController
    {
        public static class CameraSimState
        {
            public const int SHIP = 0;
            public const int MECHBAY = 1;
            public const int NAVIGATION = 1;
        }
    }
}
