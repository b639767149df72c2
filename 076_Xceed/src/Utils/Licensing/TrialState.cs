/*
 * Trial stage values: welcome is 0, first trial is 1, later trial is 2.
 */
namespace Xceed.Utils.Licensing
{
  internal enum TrialState
  {
    Welcome = 0,
    FirstTrial = 1,
    Trial = 2,
  }
}
