/*
 * Holds emission off on every child particle system for one frame after Awake, then re-enables it
 * and restarts each system along with its children.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;


    void Awake()
    {
        systems = GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = false;
        }

        StartCoroutine("WaitFrame");
    }


    #region Coroutine
    IEnumerator WaitFrame()
    {
        // Yielding null resumes on the next frame.
        yield return null;

        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;
            ps.Play(true);
        }
    }
    #endregion
}
