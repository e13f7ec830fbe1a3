/*
 * Builds a JSON object with the serialized email, prefixed by "test":1 for test-list builds, and
 * stores it through DRM under "newsletter".
 */
using System;

namespace VeldeNia.TripleTown
{
  public class MailChimp
  {
    public static void SubscribeAddressToMailingList(string newEmailAddress)
    {
      bool isTestList = BuildConfiguration.Instance.settings.isTestEmailList;
      String inputTest = isTestList ? "\"test\":1," : String.Empty;
      string JSON = string.Format("{{ {0} \"email\":{1} }}", inputTest, Json.Serialize(newEmailAddress));
      DRM.instance.SetValueJSON("newsletter", JSON);
    }
  }
}
