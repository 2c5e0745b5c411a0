// Stand-in for Fungus: Character, a speaker and the say dialog it talks through.
using UnityEngine;

namespace Fungus
{
    public class Character : MonoBehaviour
    {
        // The name printed with its lines; the object's name when empty.
        public string nameText;

        [SerializeField]
        protected SayDialog setSayDialog;

        public SayDialog SetSayDialog
        {
            get { return setSayDialog; }
            set { setSayDialog = value; }
        }

        public string CharacterName
        {
            get { return string.IsNullOrEmpty(nameText) ? gameObject.name : nameText; }
        }
    }
}
