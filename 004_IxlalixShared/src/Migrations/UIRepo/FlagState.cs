/*
 * Adds a flag-state table to the UI repository context, which keeps its own migration history
 * apart from the collection repository. The table follows the same pattern as the collection
 * tables, with a required string id as primary key and a nullable serialized-data text column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.Shared.Migrations.UIRepo
{
    /// <inheritdoc />
    [DbContext(typeof(UiRepoContext))]
    [Migration("20210224041003_FlagState")]
    public class FlagState : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "SerializedFlagStates",
                columns: table => new
                {
                    SerializedFlagStateId = table.Column<string>(type: "TEXT", nullable: false),
                    SerializedData = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is on the id alone, so inserting a second flag state with an
                    // existing id fails.
                    table.PrimaryKey("PK_SerializedFlagStates", x => x.SerializedFlagStateId);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by dropping the table, which discards any stored flag states.
            migrationBuilder.DropTable(
                name: "SerializedFlagStates");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "5.0.3");

            // Only the flag-state entity appears here because this target model belongs to the UI
            // context, not the collection context.
            modelBuilder.Entity("Ixlalix.Shared.Persistence.SerializedFlagState", b =>
                {
                    b.Property<string>("SerializedFlagStateId")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerializedData")
                        .HasColumnType("TEXT");

                    b.HasKey("SerializedFlagStateId");

                    b.ToTable("SerializedFlagStates");
                });
#pragma warning restore 612, 618
        }
    }
}
