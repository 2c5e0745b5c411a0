// Stand-in for Fungus: Writer, types a line into a Text and waits for a tap to continue.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
    public class Writer : MonoBehaviour
    {
        // Characters typed per second.
        public float writingSpeed = 60f;

        // Set by a tap; a tap while typing finishes the line, a tap after it continues. A tap
        // made while no line waits stays set until used or cleared.
        protected bool inputFlag;

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                inputFlag = true;
            }
        }

        /// <summary>
        /// Types content into text (after its current text unless clearPrevious), then waits for
        /// a tap when waitForInput.
        /// </summary>
        public IEnumerator Write(Text text, string content, bool clearPrevious, bool waitForInput)
        {
            string prefix = clearPrevious || text == null ? "" : text.text;
            WriterAudio writerAudio = GetComponent<WriterAudio>();
            if (writerAudio != null)
            {
                writerAudio.StartSound();
            }
            float typed = 0f;
            while (true)
            {
                if (inputFlag)
                {
                    inputFlag = false;
                    break;
                }
                typed += writingSpeed * Time.deltaTime;
                int count = Math.Min(content.Length, (int)typed);
                SetText(text, prefix + content.Substring(0, count));
                if (count >= content.Length)
                {
                    break;
                }
                yield return null;
            }
            SetText(text, prefix + content);
            if (writerAudio != null)
            {
                writerAudio.StopSound();
            }
            if (waitForInput)
            {
                while (!inputFlag)
                {
                    yield return null;
                }
                inputFlag = false;
            }
        }

        static void SetText(Text text, string value)
        {
            if (text != null)
            {
                text.text = value;
            }
        }
    }
}
