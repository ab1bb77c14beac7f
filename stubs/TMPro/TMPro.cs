// Stand-in for TextMesh Pro (TMPro), Unity's text package: texts that keep their string and colour
// and note whether their mesh is built.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text;
        // True until the mesh is built for the current properties.
        public bool havePropertiesChanged = true;

        public void ForceMeshUpdate()
        {
            havePropertiesChanged = false;
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
