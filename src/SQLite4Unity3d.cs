// The engine build of sqlite-net is imported under this name; here the library is the plain one.
namespace SQLite4Unity3d {
}
