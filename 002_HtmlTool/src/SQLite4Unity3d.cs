// SQLite4Unity3d 即 sqlite-net（换了命名空间）：本工程用 sqlite-net-pcl，项目文件里全局 using SQLite，
// 这里只留下这个命名空间，让各文件的 using SQLite4Unity3d; 照旧成立
namespace SQLite4Unity3d
{
}
