// Namespaces that QuavaDex files name in using directives only; nothing of them is used
// (the About box they once held is Office365Backup.AboutUs).
namespace Office365Backup.Interface { }
namespace SysFramework.Tools { }
namespace SysMessaging { }
namespace Load_Message { }
namespace Load_MessageOperations { }
