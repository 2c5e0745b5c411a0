// Stand-in for Cinemachine's impulse source: GenerateImpulse shakes the virtual camera for the
// definition's sustain time.
using System;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineCollisionImpulseSource : MonoBehaviour
    {
        [Serializable]
        public class Envelope
        {
            public float m_SustainTime = 0.2f;
        }

        [Serializable]
        public class Definition
        {
            public Envelope m_TimeEnvelope = new Envelope();
        }

        public Definition m_ImpulseDefinition = new Definition();
        [NonSerialized]
        internal float shakeUntil;

        public void GenerateImpulse()
        {
            shakeUntil = Time.time + m_ImpulseDefinition.m_TimeEnvelope.m_SustainTime;
        }
    }
}
