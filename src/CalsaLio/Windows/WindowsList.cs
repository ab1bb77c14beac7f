/*
 * Asset holding a list of Window references, creatable from the editor's asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Windows
{
    [CreateAssetMenu(fileName = "WindowsList", menuName = "CalsaLio/UI/WindowsList", order = 1)]
    public class WindowsList : ScriptableObject
    {
        public List<Window> windows;
    }
}
