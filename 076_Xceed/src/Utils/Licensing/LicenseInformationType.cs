/*
 * Kinds of licensing notice, from none (0) through the trial states to upgrade prompts.
 */
namespace Xceed.Utils.Licensing
{
  internal enum LicenseInformationType
  {
    NoNotification = 0,
    TrialWelcome = 1,
    FirstTrial = 2,
    Trial = 3,
    TrialExpired = 4,
    RegisteredOlderVersion = 5,
    FeatureRequireUpgrade = 6,
    AdvancedFeature = 7,
  }
}
