using UnityEngine;

namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Shape of the generated mesh: Original keeps the shared vertices, Flat gives every triangle its
    /// own three vertices.
    /// </summary>
    public class MMData_SurfaceInfo : MMData
    {
        public enum SURFACE_TYPE { Original, Flat }

        public SURFACE_TYPE surfaceType = SURFACE_TYPE.Original;

        //*** Colour of surfaces that have nothing to bake
        public Color defaultColor = Color.white;

        public bool forceOneSubMaterial;

        public MMData_SurfaceInfo()
        {
        }

        public MMData_SurfaceInfo(MMData_SurfaceInfo _data)
        {
            surfaceType = _data.surfaceType;
            defaultColor = _data.defaultColor;
            forceOneSubMaterial = _data.forceOneSubMaterial;
        }
    }
}
