/*
 * EF Core context over MariaDB that takes its connection string from the static
 * VariableConstant.Opendb. Program assigns that field at startup, before any context is built. The
 * context maps five entity types to lower-case table names.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace LorvaDor.Models
{
    /// <summary>
    /// The welvonex tables that the controllers read through EF; it connects with
    /// VariableConstant.Opendb.
    /// </summary>
    public partial class welvonexContext : DbContext
    {
        public DbSet<Country> Country { get; set; }
        public DbSet<SubCategory> SubCategory { get; set; }
        public DbSet<SubSubCategory> SubSubCategory { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseMySql(VariableConstant.Opendb, new MariaDbServerVersion(new Version(10, 11)));
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Category and User have no DbSet property, but these calls still put them in the
            // model, so Set<T>() can reach them.
            modelBuilder.Entity<Country>().ToTable("country");
            modelBuilder.Entity<Category>().ToTable("category");
            modelBuilder.Entity<User>().ToTable("user");
            modelBuilder.Entity<SubCategory>().ToTable("subcategory");
            modelBuilder.Entity<SubSubCategory>().ToTable("subsubcategory");
        }
    }
}
