/*
 * Extends AsyncOperationResult with a write-only end time and an int remaining time.
 */
using System;

using ScriptEngine;

namespace IFCApplication
{
  public class SleepAsyncOperationResult : AsyncOperationResult
  {
    public DateTime EndTime { set {} }
    public int RemainingTime { set {} }
  }
}
