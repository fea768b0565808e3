/*
 * Settings for a triangle fan: a Unity Material and whether to generate normals.
 */
namespace framework.utilities.geometry {
    using UnityEngine;

    public struct TriangleFanDescription {
        public Material fan_material;
        public bool fan_generate_normals;
    }
}
