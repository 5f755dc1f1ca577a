/** Common response properties of other DTO */
using System;

/// <summary>
/// Base for responses that share status and message.
/// </summary>
[Serializable]
public class ResponseDTO {

    /** Response status: either success or an error */
    public int status;

    /** Response status message */
    public string message;
}
