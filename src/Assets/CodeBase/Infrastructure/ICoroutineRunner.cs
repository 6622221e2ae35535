/*
 * Exposes StartCoroutine so code without a MonoBehaviour can run coroutines.
 */
using System.Collections;
using UnityEngine;

namespace Assets.CodeBase.Infrastructure
{
  public interface ICoroutineRunner
  {
    Coroutine StartCoroutine(IEnumerator routine);
  }
}
