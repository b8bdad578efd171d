/*
 * Payload for a custom analytics event: its ID and parameter dictionary.
 */
using System.Collections.Generic;
public class CustomEventModel : BaseTalkingDataModel
{
    public string eventId;
    public Dictionary<string, object> parameters;
}
