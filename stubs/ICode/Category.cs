// Stands in for the ICode state machine plug-in: Category, the groups actions and conditions are listed under in its editor.
namespace ICode
{
    public enum Category
    {
        AlroLia
    }
}
