/*
 * Declares the notification data types: a stored notification with content and creation time, and
 * a user's entry that points to it by id with a read state. It also holds subscription records
 * with and without a subscribed flag, a list row joining both, and the content request and
 * response.
 */
using System;

namespace Ralronia.Abp.Notifications;

/// <summary>
/// Unread is 0, so a State that is never set defaults to Unread.
/// </summary>
public enum UserNotificationState
{
    Unread = 0,
    Read = 1
}

public class NotificationInfo
{
    public Guid Id { get; set; }

    public string NotificationName { get; set; }

    public string Content { get; set; }

    public DateTime CreationTime { get; set; }
}

public class UserNotificationInfo
{
    public Guid NotificationId { get; set; }

    public UserNotificationState State { get; set; }
}

public class NotificationSubscriptionInfo
{
    public string NotificationName { get; set; }
}

public class NotificationSubscriptionDto
{
    public string NotificationName { get; set; }

    public bool IsSubscribed { get; set; }
}

public class UserNotificationDto
{
    public Guid NotificationId { get; set; }

    public string NotificationName { get; set; }

    public UserNotificationState State { get; set; }

    public DateTime CreationTime { get; set; }
}

public class GetContentRequestDto
{
    public Guid NotificationId { get; set; }
}

public class GetContentResponseDto
{
    public string Content { get; set; }
}
