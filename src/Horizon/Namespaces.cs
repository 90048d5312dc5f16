// Parts of the program that the files import with `using` but whose types are not in this
// build. The declarations keep the imports valid.
namespace BFWeb { }
namespace DataInfo { }
namespace Horizon.Audio { }
namespace Horizon.DataStructureOpenSource { }
namespace Horizon.Hire { }
namespace Horizon.Loader { }
namespace Horizon.Logger { }
namespace Horizon.Model { }
namespace Horizon.Model.Res4 { }
namespace Horizon.Pool { }
namespace Horizon.UI.Web { }
namespace Horizon.XLua { }
namespace Horizon.XmlPromptSystem { }
namespace Horizon.GestureManagement { }
namespace Beef { }
namespace Beef.Data { }
namespace RallaNia { }
