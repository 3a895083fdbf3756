/*
 * Department kinds with explicit numeric values that are not consecutive.
 */
namespace job.Droid
{
	enum DepartmentCategory
	{
		Technik = 12,
		Vertrieb = 8,
		Personal = 9,
		Backoffice = 10
	}
}
