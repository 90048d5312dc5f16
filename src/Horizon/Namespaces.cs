// Parts of the program that the files import with `using` but whose types are not in this
// build. The declarations keep the imports valid.
namespace Horizon.Audio { }
namespace Horizon.DataStructureOpenSource { }
namespace Horizon.GestureManagement { }
namespace Horizon.Hire { }
namespace Horizon.Loader { }
namespace Horizon.Logger { }
namespace Horizon.Model { }
namespace Horizon.Model.Res4 { }
namespace Horizon.Pool { }
namespace Horizon.UI.Web { }
namespace Horizon.XLua { }
namespace Horizon.XmlPromptSystem { }
