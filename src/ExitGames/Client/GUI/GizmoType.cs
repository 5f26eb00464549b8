/*
 * Declares four gizmo shapes: wire and solid spheres and cubes.
 */
namespace ExitGames.Client.GUI
{
    public enum GizmoType
    {
        WireSphere,

        Sphere,

        WireCube,

        Cube
    }
}
