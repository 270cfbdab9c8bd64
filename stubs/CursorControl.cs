// Stand-in for the CursorControl plug-in (not that plug-in), which moves the system pointer: here it
// moves the stand-in's mouse position.
using UnityEngine;

public static class CursorControl
{
    public static void SetLocalCursorPos(Vector3 position) => Input.mousePosition = position;
}
