// The migrations import both FluentMigrator (for [Migration]) and JALNOBEX.DAL.Common.Migration;
// FluentMigrator 7 also has a MigrationBase, so the name is bound here to this product's base class.
global using MigrationBase = JALNOBEX.DAL.Common.Migration.MigrationBase;
