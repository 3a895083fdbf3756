// Namespaces the app's files import and that hold nothing of their own
namespace job.Droid.TrackingServices { }
namespace job.Droid.Entities { }
namespace job.Droid.Utility { }
namespace job.Droid.UI.Adapter { }
namespace CysaDex.Core.ServiceAgent { }
