using System;
using RSG;

namespace Common
{
  public static class PromiseExtensions
  {
    /// <summary>
    /// Runs the action once the promise resolves and passes its result on unchanged.
    /// </summary>
    public static IPromise<T> ThenKeepResult<T>(this IPromise<T> promise, Action action) =>
      promise.Then(result =>
      {
        action();
        return result;
      });
  }
}
