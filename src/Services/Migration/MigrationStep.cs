/*
 * Base for migration steps: each subclass does its data change in Update.
 */
using pribeRel.Services.Migration.Contract;

namespace pribeRel.Services.Migration
{
    public abstract class MigrationStep : IMigrationStep
    {
        public abstract void Update();
    }
}
